/*
 * Plays sound 30, then loads the scene whose name is passed in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneOpener : MonoBehaviour {

    public void openScene(string aScene) {
        GameObject.Find("soundManager").GetComponent<soundHandler>().play(30);
        SceneManager.LoadScene(aScene);
    }
}
