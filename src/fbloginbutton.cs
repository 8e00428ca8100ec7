/*
 * Plays sound 30 from the scene's soundManager when the login button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class fbloginbutton : MonoBehaviour {
    public void buttonClicked() {
        GameObject.Find("soundManager").GetComponent<soundHandler>().play(30);
    }
}
