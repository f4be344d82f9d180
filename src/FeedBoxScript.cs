/*
 * Counts chicks delivered into the feed box. Each Chick-tagged object that enters plays a sound,
 * raises the score, leaves the coop's list and is destroyed. Every EggCount-th point makes enemies
 * more numerous and more frequent.
 */
using UnityEngine;

public class FeedBoxScript : MonoBehaviour {

    public GameObject Coop;
    public GameObject Enemies;
    public GameObject UIObject;

    public AudioSource SoundChickIn;
    int EggSpawnCount, EnemySpawnCount;
    float EnemySpawnPeriod;
	// Use this for initialization
	void Start () {
        EggSpawnCount = Coop.GetComponent<Coops>().EggCount;
        EnemySpawnCount = Enemies.GetComponent<Enemies>().EnemyCount;
        EnemySpawnPeriod = Enemies.GetComponent<Enemies>().TimePeriod;
	}

    private void OnTriggerEnter(Collider other)
    {
        // Reread on every entry so changes made to Coops and Enemies since Start are seen.
        EggSpawnCount = Coop.GetComponent<Coops>().EggCount;
        EnemySpawnCount = Enemies.GetComponent<Enemies>().EnemyCount;
        EnemySpawnPeriod = Enemies.GetComponent<Enemies>().TimePeriod;

        // Takes the character at index 5 of the scene name; int.Parse throws FormatException if it
        // is not a digit.
        string CurrentSceneName = Application.loadedLevelName.Substring(5, 1);
        int CurrenSceneNumber = int.Parse(CurrentSceneName);

        if (other.gameObject.tag == "Chick")
        {
            if (SoundChickIn != null && STATICS._SFXVOLUME > 0f)
            {
                SoundChickIn.Play();
            }
            UIObject.GetComponent<UI>().UpdateCurrentScore();
            Coop.GetComponent<Coops>().CoopChickList.Remove(other.gameObject);
            other.gameObject.GetComponent<Egg>().DestroyChick();

            // With EggCount 5, scores 5, 10, 15 trigger this; an EggCount of 0 throws
            // DivideByZeroException.
            if (STATICS._CURRENTSCORE % EggSpawnCount == 0)
            {
                Enemies.GetComponent<Enemies>().EnemyCount++;
                // Lowers the period by 1 only while it is above 5: 7 goes to 6, then 5, then
                // stays.
                if (Enemies.GetComponent<Enemies>().TimePeriod > 5f)
                {
                    Enemies.GetComponent<Enemies>().TimePeriod--;
                }
            }
        }
    }
}
