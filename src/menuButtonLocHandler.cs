/*
 * Shows one string, upper-cased, in the first two assigned Text fields, which must therefore
 * exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuButtonLocHandler : MonoBehaviour {

    public Text [] m_texts;

    public void setLocalizedText(string aText){
        m_texts[0].text = aText.ToUpper();
        m_texts[1].text = aText.ToUpper();
    }
	
}
