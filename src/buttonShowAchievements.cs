/*
 * Hides the achievements panel at start; each toggle call then plays sound 30 from the sound
 * manager and flips the panel's visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonShowAchievements : MonoBehaviour {
    public GameObject achPanel;

    void Start() {
		achPanel.SetActive(false);
    }

	public void showAllToggle () {
		GameObject.Find("soundManager").GetComponent<soundHandler>().play(30);
		if (!achPanel.activeInHierarchy)
			achPanel.SetActive(true);
		else
			achPanel.SetActive(false);
		
	}
}
