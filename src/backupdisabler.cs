using UnityEngine;

/// <summary>
/// Component with an empty Start method.
/// </summary>
public class backupdisabler : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
}
