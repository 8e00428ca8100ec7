/*
 * Shows the child muted image only while the attached Slider is exactly zero, each time setVolume
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionsSlider : MonoBehaviour {
	public optionsSlider () {
	}

    public void setVolume() {
	    if (GetComponent<Slider>().value == 0){
            gameObject.transform.Find("muted").GetComponent<Image>().enabled = true;
        } else {
            gameObject.transform.FindChild("muted").GetComponent<Image>().enabled = false;
        }
    }
}
