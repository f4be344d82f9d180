using UnityEngine;

/// <summary>
/// The player's chicken: plays the level music, and ends the game when an enemy touches it
/// without the shield.
/// </summary>
public class Chicken : MonoBehaviour
{
    public GameObject Shield;
    public GameObject ChickenOriginalMesh;
    public AudioSource SoundMainTheme;
    public AudioSource SoundAscent;
    public AudioSource SoundDescent;

    void Start()
    {
        if (STATICS._MUSICVOLUME > 0)
        {
            SoundMainTheme.Play();
        }
    }

    /// <summary>
    /// The shield stands in for the chicken's mesh until Shield.DisableShield shows it again.
    /// </summary>
    public void SetActiveFalse()
    {
        ChickenOriginalMesh.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (STATICS.STARTGAME && other.gameObject.GetComponent<Enemy>() != null && !Shield.activeSelf)
        {
            STATICS.STARTGAME = false;

            UI GameUI = GameObject.Find("UIObject").GetComponent<UI>();
            GameUI._CloseTopBar();
            GameUI._OpenResults();

            GameObject.Find("Traps").GetComponent<Traps>().RemoveAllTraps();
        }
    }
}
