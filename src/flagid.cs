/*
 * Marks a scene object with a SystemLanguage value chosen in the inspector.
 */
using UnityEngine;

public class flagid : MonoBehaviour {

    public SystemLanguage language;

}
