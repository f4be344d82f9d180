/*
 * Springs once, on the first enemy that enters: both halves swing to -65 degrees, the clap plays
 * if effects are on, and the enemy is marked dead. The collider is then switched off so no other
 * enemy triggers it. The object is destroyed two seconds later through Invoke, which finds
 * DestroyTrap by its name string.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    public GameObject TrapRight;
    public GameObject TrapLeft;
    public AudioSource SoundClap;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // Only z is set.
            TrapRight.transform.rotation = Quaternion.Euler(TrapRight.transform.eulerAngles.x, TrapRight.transform.eulerAngles.y, -65f);
            TrapLeft.transform.rotation = Quaternion.Euler(TrapLeft.transform.eulerAngles.x, TrapLeft.transform.eulerAngles.y, -65f);

            if (STATICS._SFXVOLUME > 0)
            {
                SoundClap.Play();
            }
            other.gameObject.GetComponent<Enemy>().IsAlive = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            
            Invoke("DestroyTrap", 2f);
        }
    }

    void DestroyTrap()
    {
        Destroy(gameObject);
    }
}
