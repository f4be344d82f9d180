/*
 * Moves a cow with a NavMeshAgent between its start spot and the spawn points, showing one of its
 * Idle, Walk, Run and Eat child objects at a time as its visible state. Trigger callbacks keep a
 * list of nearby objects, and Update reads that list each frame while the game is running. When
 * the game is neither started nor paused, ResetPosition puts the cow back.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class Cow :  MonoBehaviour
{
    public GameObject Idle, Walk, Run, Eat;

    public Transform Target;

    Vector3 StartPosition;
    GameObject[] SpawnPoints;
    int SelectedSpawnPoint;
    NavMeshAgent MyNavMeshAgent;
    /// <summary>
    /// Holds everything currently inside the trigger; an entry turns null once its object is
    /// destroyed, and Update prunes such entries.
    /// </summary>
    List<GameObject> ObjectsInCollider;

    void Start()
    {
        SpawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
        MyNavMeshAgent = this.gameObject.GetComponent<NavMeshAgent>();
        StartPosition = this.gameObject.transform.position;
        ObjectsInCollider = new List<GameObject>();
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log(STATICS.STARTGAME);
        Debug.Log(STATICS.PAUSEGAME);
        if (STATICS.STARTGAME && !STATICS.PAUSEGAME)
        {
            if (ObjectsInCollider.Count > 0)
            {
                for (int i = 0; i < ObjectsInCollider.Count; i++)
                {
                    // Enemy Spawner removing itself so we are checking the object again
                    if (ObjectsInCollider[i] == null)
                    {
                        ObjectsInCollider.Remove(ObjectsInCollider[i]);
                        // Step back because Remove shifts the next entry into slot i, which would
                        // otherwise be skipped.
                        i--;
                    }
                    else
                    {
                        if (ObjectsInCollider[i].tag == "Enemy")
                        {
                            // Heads for the spawn point picked when the enemy entered; if the list
                            // holds only non-enemy objects, Target keeps its previous value.
                            Target = SpawnPoints[SelectedSpawnPoint].transform;
                            Idle.SetActive(false);
                            Walk.SetActive(false);
                            Run.SetActive(true);
                            Eat.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                Target = null;
            }

            // ResetPosition stopped the agent before the game started.
            MyNavMeshAgent.Resume();
            if (Target != null)
            {
                MyNavMeshAgent.destination = Target.position;
            }
            else
            {
                // With no target, the cow walks back to where it stood at Start.
                MyNavMeshAgent.destination = StartPosition;
            }

            // Unity's Vector3 == compares approximately, so this holds only when the cow is within
            // a tiny distance of StartPosition.
            if (this.gameObject.transform.position == StartPosition)
            {
                Idle.SetActive(false);
                Walk.SetActive(false);
                Run.SetActive(false);
                Eat.SetActive(true);
            }
        }
        else if (!STATICS.STARTGAME && !STATICS.PAUSEGAME)
        {
            ResetPosition();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // Random.Range with ints excludes the upper bound, so with 3 spawn points the index is
            // 0, 1 or 2; each entering enemy re-rolls it.
            SelectedSpawnPoint = UnityEngine.Random.Range(0, SpawnPoints.Length);
        }
        ObjectsInCollider.Add(other.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        if (ObjectsInCollider.Count > 0)
        {
            ObjectsInCollider.Remove(other.gameObject);
        }
    }

    public void ResetPosition()
    {
        Target = null;
        // Halts the agent; Update calls Resume on every running frame.
        MyNavMeshAgent.Stop();
        ObjectsInCollider.Clear();
        // Moves the transform directly instead of pathing there.
        this.gameObject.transform.position = StartPosition;
    }
}
