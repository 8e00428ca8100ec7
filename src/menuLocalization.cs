/*
 * Sets the play and highscore menu buttons' labels from the localization manager at start, and
 * again whenever setNewLocale is called.
 */
using UnityEngine;

public class menuLocalization : MonoBehaviour {

	// Use this for initialization
	void Start () {
        setNewLocale();
	}
	
    public void setNewLocale()
    {
        GameObject.Find("button_menu_play").GetComponentInChildren<menuButtonLocHandler>().setLocalizedText(localizationManager.instance.getString("MENU_SINGLE_PLAY"));
        GameObject.Find("button_menu_highscore").GetComponentInChildren<menuButtonLocHandler>().setLocalizedText(localizationManager.instance.getString("MENU_HIGHSCORE"));
    }
}
