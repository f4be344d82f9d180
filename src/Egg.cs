using UnityEngine;

/// <summary>
/// A chick or an egg on the field, counted in STATICS.ACTIVEEGGCOUNT while it is there.
/// </summary>
public class Egg : MonoBehaviour
{
    public void DestroyChick()
    {
        STATICS.ACTIVEEGGCOUNT--;
        Destroy(gameObject);
    }
}
