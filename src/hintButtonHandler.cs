using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enables the next hint bar and resets its label to the default text.
/// </summary>
public class hintButtonHandler : MonoBehaviour {

    //this is defualt string
    public static string buttonTextDefault = "Näytä vinkki, -666 pistettä";

    public void hintButtonClicked(int aId) {
        print("HEIHEI");
        singleHandler.setButtonVisibility(gameObject.GetComponent<Button>(),true);
        string nextBar = string.Empty;
        // Only ids 2 and 3 map to a bar; any other id leaves nextBar empty.
        if(aId == 2){
            nextBar = "hintBar3";
        } else if (aId == 3){
            nextBar = "hintBar4";
        }
        readyHintButton(nextBar);
    }

    private void readyHintButton(string aTrg){
        // An empty target name means there is no bar to unlock.
        if(aTrg.Length == 0) return;

        Button hintButton = GameObject.Find(aTrg).GetComponentInChildren<Button>();
        hintButton.interactable = true;
        hintButton.GetComponentInChildren<Text>().text = buttonTextDefault;

    }


}
