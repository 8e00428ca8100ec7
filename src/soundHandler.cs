/*
 * Plays and fades sounds by index into the AudioSources on its children. The first instance
 * survives scene loads, and any later copy is destroyed before it gathers sources.
 */
using UnityEngine;

public class soundHandler : MonoBehaviour {

    public static soundHandler instance;

    public AudioSource[] m_audios;

    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != instance) {
            DestroyImmediate(gameObject);
            return;
        }
        // Sound ids follow the order GetComponentsInChildren returns, so the ids used elsewhere,
        // such as 10, 20 to 26 and 30, depend on the child order.
        m_audios = GetComponentsInChildren<AudioSource>();
    }

    public void play(int aAudioId) {
        m_audios[aAudioId].Play();
    }
    public void volumeTo(int aID, float vol, float time) {
        // Fades the chosen source's volume to vol, linearly over time seconds.
        iTween.AudioTo(gameObject, iTween.Hash(
            "audiosource", m_audios[aID],
            "volume", vol,
            "time", time,
            "easetype", "linear"));
    }
}
