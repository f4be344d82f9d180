/// <summary>
/// What a deer is doing; Deer turns it into the Animator's flags.
/// </summary>
public enum DeerMovement
{
    Idle,
    Walk,
    Run,
    Eat
}
