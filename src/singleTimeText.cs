/*
 * Counts down a timer shown in whole seconds. When it drops below one second, it stops for a
 * second, starts again from 16 and raises timeHintNumber. Outside code turns counting on and off
 * through pauseTimerInverse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class singleTimeText : MonoBehaviour {

    public float timer = 0f;
    public bool timing = false;
    int timeHintNumber;
    bool zeroOnlyOnce;
    // Use this for initialization
    void Start() {
        zeroOnlyOnce = true;
        timeHintNumber = 2;
        timer = 15f;
        int timeInt = Mathf.FloorToInt(timer);
        GetComponent<Text>().text = "" + timeInt;

    }

    public void resetTimer() {
        zeroOnlyOnce = true;
        timeHintNumber = 2;
        // After a reset the display shows 16, then 15 on the first tick, because
        // Mathf.FloorToInt(15.99) is 15; Start begins from 15 instead.
        timer = 16f;
        int timeInt = Mathf.FloorToInt(timer);
        GetComponent<Text>().text = "" + timeInt;
    }

    public void pauseTimerInverse(bool aState) {
        timing = aState;
    }


    void Update() {
        if (timing) {
            timer -= Time.deltaTime;
            int timeInt = Mathf.FloorToInt(timer);
            GetComponent<Text>().text = "" + timeInt;
        }

        // zeroOnlyOnce keeps this check, which runs every frame even when not timing, from
        // starting a second timeZero during the one-second wait.
        if (timer < 1f) {
            if (zeroOnlyOnce) {
                StartCoroutine(timeZero());
                zeroOnlyOnce = false;
            }
        }
    }

    IEnumerator timeZero() {
        timing = false;
        timeHintNumber++;
        yield return new WaitForSeconds(1f);
        timer = 16f;
        zeroOnlyOnce = true;
        timing = true;
    }

}
