/*
 * Sets the same string on every Text component on this object and its children, replacing whatever
 * text they held.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class optionsText : MonoBehaviour {

	public void setText(string aText){
        List<Text> temps = new List<Text>();
        temps.AddRange(GetComponents<Text>());
        temps.AddRange(GetComponentsInChildren<Text>());
        foreach(Text t in temps){
            t.text = aText;
        }
    }
}
