/*
 * Animates one reward star. On a correct answer, each star whose starIndex is at or below the
 * score bursts, flies off, shrinks, moves the level bar one step and then respawns. Each other
 * star only respawns after a delay. Waits grow with starIndex/5, so stars act one after another.
 * Start records the position that respawn puts the star back to.
 */
using UnityEngine;
using System.Collections;

public class singleStar : MonoBehaviour {
    Vector3 startPos;
    public int starIndex;
    singleLevelDisplay sld;

    soundHandler m_soundHandler;
    void Start() {
        startPos = transform.position;
        sld = GameObject.Find("levelBar").GetComponent<singleLevelDisplay>();

        m_soundHandler = GameObject.Find("soundManager").GetComponent<soundHandler>();
    }


    public void respawn() {
        transform.position = startPos;
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", new Vector3(1f, 1f, 1f),
            "time", 1f,
            "easetype", "easeInOutCubic"));
        StartCoroutine("audioRespawn");
    }

    IEnumerator audioRespawn() {
        yield return new WaitForSeconds(0.6f);
        // The int overload of Random.Range leaves out its upper bound, so this plays one of sounds
        // 20 to 26.
        m_soundHandler.play(Random.Range(20, 27));
    }


    public void onCorrectAnswer(int aScore) {
        if (aScore >= starIndex)
            StartCoroutine("getStarPoint", starIndex);
        else
            StartCoroutine("resetStar", starIndex);
    }

    IEnumerator getStarPoint(float waitTime) {

        // Example: starIndex 3 waits 0.6 s before bursting.
        waitTime = waitTime / 5;

        yield return new WaitForSeconds(waitTime);
        gameObject.GetComponent<ParticleSystem>().Emit(25);
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", new Vector3(1f, 1f, 1f),
            "time", 0.5f,
            "easetype", "easeInOutCubic"));
        // star moves 
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(Random.Range(-15f, 15f), Random.Range(-15f, -50f), 0f),
            "time", 0.5f, "easetype", "easeInOutCubic", "islocal", true));

        m_soundHandler.play(10);
        // Plays one of sounds 11 to 18 on top of sound 10.
        m_soundHandler.play(Random.Range(11, 19));

        // star swoosh back
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", new Vector3(0f, 0f, 0f),
            "time", 1f,
            "easetype", "easeInOutCubic"));
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(-200f, 0f, 0f),
            "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        yield return new WaitForSeconds(0.2f);
        m_soundHandler.play(Random.Range(20, 27));
        // bar fills
        yield return new WaitForSeconds(0.5f);

        // Each scoring star calls moveFill once, so the bar moves one step for every star with
        // starIndex at or below the score.
        giveXP();

        yield return new WaitForSeconds(0.5f);
        respawn();
    }

    IEnumerator resetStar(float waitTime) {
        // Stars that did not score wait 2 s plus the same stagger before respawning.
        yield return new WaitForSeconds(2f + waitTime / 5);
        respawn();
    }


    void giveXP() {
        sld.moveFill();
    }

    public void losePoint() {
        m_soundHandler.play(Random.Range(20, 27));
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", new Vector3(0f, 0f, 0f),
            "time", 1f,
            "easetype", "easeOutCubic"));
    }

    public void hideStar() {
        transform.localScale = new Vector3(0f, 0f, 0f);
    }
}
