using UnityEngine;

public class ScareCrow : MonoBehaviour {

    GameObject[] Enemies;
    GameObject[] SpawnPoints;
    private int SelectedSpawnPoint;
	// Use this for initialization
	void Start () {
        SpawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Chicken")
        {
            // Only enemies present when the chicken arrives are sent away, and each gets its own
            // random spawn point.
            Enemies = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < Enemies.Length; i++)
            {
                SelectedSpawnPoint = UnityEngine.Random.Range(0, SpawnPoints.Length);
                Enemies[i].GetComponent<Enemy>().Target = SpawnPoints[SelectedSpawnPoint];
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Chicken")
        {
            // This reuses the list from the last Chicken entry, then sets the leaving chicken as
            // every enemy's target; enemies that died since then are passed over.
            for (int i = 0; i < Enemies.Length; i++)
            {
                if (Enemies[i] == null)
                {
                    continue;
                }
                Enemies[i].GetComponent<Enemy>().Target = other.gameObject;
            }
        }
    }
}
