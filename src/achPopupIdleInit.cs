/*
 * Plays the achievement popup's idle animation and makes its close button clickable.
 */
using UnityEngine;
using UnityEngine.UI;

public class achPopupIdleInit : MonoBehaviour {

	void startIdle ()
	{
	    this.GetComponent<Animation>().Play("achIdle");
        this.transform.FindChild("achCloseButton").GetComponent<Button>().interactable = true;
	    return;
	}
}
