/*
 * Switches a UI star between a dimmed look and a full look by recoloring its Image and first child
 * Text, and stores its local position after dimming it on wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class achStar : MonoBehaviour {
    public Vector3 myPos;

    private Color c_Full = new Color(1f, 1f, 1f, 1f);
    private Color c_Half = new Color(0.4f, 0.4f, 0.4f, 0.4f); 
    private Color c_txtFull = new Color(1f, 1f, 1f, 1f);
    private Color c_txtTrsp = new Color(0f, 0f, 0f, 0f);

	void Awake() {
		setUnachieved();
		myPos = this.gameObject.GetComponent<RectTransform>().localPosition;
	}

	public void setAchieved() {
        this.GetComponent<Image>().color = c_Full;
        transform.GetComponentInChildren<Text>().color = c_txtFull;
    }

	public void setUnachieved() {
        this.GetComponent<Image>().color = c_Half;
        transform.GetComponentInChildren<Text>().color = c_Half;
        // Stars named ach1, ach2 or ach3 get fully transparent text instead of the half-dimmed
        // text color.
        if (transform.name == "ach1" || transform.name == "ach2" || transform.name == "ach3") {
            transform.GetComponentInChildren<Text>().color = c_txtTrsp;
        }
    }

}
