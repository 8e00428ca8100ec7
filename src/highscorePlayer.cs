/*
 * Empty component: an empty constructor, no fields and no behavior.
 */
using UnityEngine;

public class highscorePlayer : MonoBehaviour {
	public highscorePlayer () {
	}
}
