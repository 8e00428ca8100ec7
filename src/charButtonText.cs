/*
 * Drives one letter button. setChar writes a character into every child Text label and enables the
 * button. A click reports the label text and this object to the singleHandler on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;


public class charButtonText : MonoBehaviour {

    private singleHandler m_handler;

    // Use this for initialization
    void Start () {
        m_handler = Camera.main.GetComponent<singleHandler>();
    }

    public void setChar(char aChar){
        Text [] temps = GetComponentsInChildren<Text>();
        foreach(Text t in temps){
            t.text = aChar.ToString();
        }
        gameObject.GetComponent<Button>().interactable = true;
    }

    public void onClicked() {
            m_handler.charButtonClicked(GetComponentInChildren<Text>().text,gameObject);
            GameObject.Find("soundManager").GetComponent<soundHandler>().play(29);
    }

    public void disableButton(){
         gameObject.GetComponent<Button>().interactable = false;
    }

    public char getChar(){
        // Expects setChar to have run first, so that the label holds at least one character.
        return GetComponentInChildren<Text>().text.ToCharArray()[0];
    }
}
