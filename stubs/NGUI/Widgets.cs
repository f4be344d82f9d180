// Stand-ins for the NGUI widgets that the menu and the HUD use: a label's text, a sprite and a
// popup list, with nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
}

public class UIPopupList : MonoBehaviour
{
}

/// <summary>
/// Stand-in for NGUI's Localization: the language the texts are shown in, saved in PlayerPrefs so
/// that the next run keeps it.
/// </summary>
public static class Localization
{
    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { PlayerPrefs.SetString("Language", value); }
    }
}
