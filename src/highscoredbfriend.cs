/*
 * Holds inspector references to one image and two text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class highscoredbfriend : MonoBehaviour {

	public Image friendImage;
	public Text friendName;
	public Text friendLevel;
}
