/*
 * Halves the NavMeshAgent speed of Enemy-tagged objects while they are inside this trigger, and
 * doubles it again when they leave.
 */
using UnityEngine;
using UnityEngine.AI;
public class FieldScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<NavMeshAgent>().speed = other.gameObject.GetComponent<NavMeshAgent>().speed / 2;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // Speed 4 becomes 2 inside and 4 again after.
            other.gameObject.GetComponent<NavMeshAgent>().speed = other.gameObject.GetComponent<NavMeshAgent>().speed * 2;
        }
    }
}
