/*
 * Empty component: an empty constructor, no fields and no behavior.
 */
using UnityEngine;

public class highscoreLine : MonoBehaviour {
	public highscoreLine () {
	}
}
