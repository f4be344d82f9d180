using UnityEngine;

public class Deer : MonoBehaviour {

    /// <summary>
    /// Read every physics step to pick the animation; other scripts may set it, but Start
    /// overwrites any earlier value with Idle.
    /// </summary>
    public DeerMovement MoveAction;
    Animator MyAnimator;
    
	void Start () {
        MoveAction = DeerMovement.Idle;
        // Taken from this same GameObject and used by every FixedUpdate call.
        MyAnimator = GetComponent<Animator>();
	}
	
	/// <summary>
	/// Each matched branch sets exactly one of the four Animator bools true and the rest false, so
	/// only one state flag is on at a time; a value matching no branch leaves the previous bools
	/// unchanged.
	/// </summary>
	void FixedUpdate () {
        if (MoveAction == DeerMovement.Idle) {
            MyAnimator.SetBool("Deer_Idle", true);
            MyAnimator.SetBool("Deer_Walk", false);
            MyAnimator.SetBool("Deer_Run", false);
            MyAnimator.SetBool("Deer_Eat", false);
        }
        else if (MoveAction == DeerMovement.Walk)
        {
            MyAnimator.SetBool("Deer_Idle", false);
            MyAnimator.SetBool("Deer_Walk", true);
            MyAnimator.SetBool("Deer_Run", false);
            MyAnimator.SetBool("Deer_Eat", false);
        }
        else if (MoveAction == DeerMovement.Run)
        {
            MyAnimator.SetBool("Deer_Idle", false);
            MyAnimator.SetBool("Deer_Walk", false);
            MyAnimator.SetBool("Deer_Run", true);
            MyAnimator.SetBool("Deer_Eat", false);
        }
        else if (MoveAction == DeerMovement.Eat)
        {
            MyAnimator.SetBool("Deer_Idle", false);
            MyAnimator.SetBool("Deer_Walk", false);
            MyAnimator.SetBool("Deer_Run", false);
            MyAnimator.SetBool("Deer_Eat", true);
        }
	}
}
