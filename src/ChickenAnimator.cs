using UnityEngine;
using UnityEngine.AI;

public class ChickenAnimator : MonoBehaviour
{

    public Animator _ChickenAnimator;
    // Use this for initialization
    void Start()
    {
        // Replaces any Animator assigned in the Inspector with this object's own Animator.
        _ChickenAnimator = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
