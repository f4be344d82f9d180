using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases its Target while the game is running; once IsAlive is false it dies and counts for the
/// enemy score.
/// </summary>
public class Enemy : MonoBehaviour
{
    public GameObject Target;
    public bool IsAlive = true;
    NavMeshAgent MyNavMeshAgent;

    void Start()
    {
        MyNavMeshAgent = this.gameObject.GetComponent<NavMeshAgent>();

        if (Target == null)
        {
            Target = GameObject.FindGameObjectWithTag("Chicken");
        }
    }

    void Update()
    {
        if (!IsAlive)
        {
            STATICS.ACTIVEENEMYCOUNT--;
            GameObject.Find("UIObject").GetComponent<UI>().UpdateCurrentEnemyScore();
            Destroy(gameObject);
        }
        else if (STATICS.STARTGAME)
        {
            MyNavMeshAgent.destination = Target.transform.position;
        }
        else if (!STATICS.PAUSEGAME)
        {
            // After a game over and before a restart the enemy removes itself, as the cow goes home.
            Destroy(gameObject);
        }
    }
}
