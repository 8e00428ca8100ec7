/*
 * Writes the given rank and level strings into two Text fields assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class highscorerankplayer : MonoBehaviour {


    public Text rank;
    public Text level;

    public void setValues(string aRank,string aLevel){
        rank.text = aRank;
        level.text = aLevel;
    }
}
