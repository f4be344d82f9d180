/*
 * Animates a shield pickup and gives the shield to the chicken on contact. Start sinks the pickup
 * to y = -2.5. Update spins it 150 degrees per second and raises it 2 units per second until y
 * passes 0, about 1.25 seconds, after which it only spins.
 */
using UnityEngine;

public class ShieldItem : MonoBehaviour
{
    private Transform StartTransform;

    private bool Grow = true;

    // Use this for initialization
    private void Start()
    {
        StartTransform = transform;
        transform.position = new Vector3(transform.position.x, -2.5f, transform.position.z);
    }

    // Update is called once per frame
    private void Update()
    {
        transform.Rotate(0f, Time.deltaTime * 150f, 0f);

        if (Grow)
        {
            if (transform.position.y <= 0)
            {
                transform.Translate(Vector3.up * Time.deltaTime * 2f);
            }
            else
            {
                Grow = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a chicken whose shield is inactive takes the pickup; otherwise the item stays.
        // Taking it enables the shield, raises the theme pitch to 1.2 until DisableShield resets
        // it, and destroys the item.
        if (other.gameObject.tag == "Chicken" && other.gameObject != null)
        {
            // Shield Aktif
            if (other.gameObject.GetComponent<Chicken>().Shield.activeSelf == false)
            {
                other.gameObject.GetComponent<Chicken>().Shield.GetComponent<Shield>().EnableShield();
                other.gameObject.GetComponent<Chicken>().SetActiveFalse();

                // Change Theme Sound Pitch
                other.gameObject.GetComponent<Chicken>().SoundMainTheme.pitch = 1.2f;

                Destroy(gameObject);
            }
        }
    }
}
