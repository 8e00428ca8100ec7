using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of a letter slot: gives a filled slot's letter back to the letter buttons and empties
/// the slot.
/// </summary>
public class slotButtonHandler : MonoBehaviour {

    /// <summary>
    /// A slot with a disabled button is empty, so nothing happens.
    /// </summary>
    public void slotButtonClicked() {
        Button button = GetComponent<Button>();
        if (!button.enabled) {
            return;
        }

        string letter = GetComponentInChildren<Text>().text;
        Camera.main.GetComponent<singleHandler>().slotButtonClicked(letter);

        // Leaves the slot as singleHandler.instantiateLetters creates it.
        GameObject slot = transform.parent.gameObject;
        foreach (Text textelement in slot.GetComponentsInChildren<Text>()) {
            textelement.text = string.Empty;
            textelement.enabled = false;
        }
        foreach (RawImage ri in slot.GetComponentsInChildren<RawImage>()) {
            if (ri.name.Equals("slotchar")) {
                ri.enabled = false;
            }
        }
        button.enabled = false;
    }
}
