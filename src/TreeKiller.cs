/*
 * Marks an object tagged Witch dead when its collider enters, stays in or leaves this trigger, and
 * ignores other tags. All three callbacks share KillEnemy, so a witch that is already overlapping
 * is also caught through OnTriggerStay.
 */
using UnityEngine;

public class TreeKiller : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        KillEnemy(other);
    }

    private void OnTriggerExit(Collider other)
    {
        KillEnemy(other);
    }

    private void OnTriggerStay(Collider other)
    {
        KillEnemy(other);
    }

    private void KillEnemy(Collider other)
    {
        if (other.gameObject.tag == "Witch")
        {
            other.gameObject.GetComponent<Enemy>().IsAlive = false;
        }
    }
}
