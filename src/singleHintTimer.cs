/*
 * Runs a draining fill image as a countdown for a hint. When the fill empties, or the player
 * skips, it hides the timer widgets, shows the hint text and asks the main camera's singleHandler
 * for a timeout hint. runHint turns the sibling widgets back on and starts the countdown one frame
 * later. Update then lowers fillAmount each frame until it reaches zero. resetHint puts back a
 * full, visible fill and the mask before the next run, and the fill still left is saved to
 * PlayerPrefs if the object is destroyed mid-run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class singleHintTimer : MonoBehaviour {
    float startTime = 20f;

    public Image fill;

    singleHandler m_singleHandler;

    void Start() {
        m_singleHandler = Camera.main.GetComponent<singleHandler>();
        running = false;
    }

    public bool running = false;

    void Update() {
        // While singleHandler's achPopupOnlyOnce flag is set, the countdown is frozen and no
        // timeout can fire.
        if (m_singleHandler.achPopupOnlyOnce)
            return;

        if (running) {
            // The rate is 1/(20-1) = 1/19 per second, so a full fill of 1 empties in about 19
            // seconds, not 20.
            fill.fillAmount -= (1f / (startTime - 1f) * Time.deltaTime);

            if (fill.fillAmount <= 0f) {

                fill.enabled = false;

                // resetTimer refills to 1 while the image is already disabled, so nothing shows
                // until resetHint enables it again.
                resetTimer();
                showText();
                // stopHint cancels waitBeforeTimeoutHint, so the coroutine is started only after
                // it; in the other order it would be cancelled at once.
                stopHint();

                // ADD DELAY
                StartCoroutine("waitBeforeTimeoutHint");
            }
        }
    }

    /// <summary>
    /// If stopHint runs within this second, the coroutine is stopped and timeoutHint is not called.
    /// </summary>
    IEnumerator waitBeforeTimeoutHint() {


        yield return new WaitForSeconds(1f);


        Camera.main.GetComponent<singleHandler>().timeoutHint();
    }

    IEnumerator waitBeforeRun() {
        // Waiting one frame keeps Update from draining the fill in the same frame that runHint was
        // called.
        yield return null;
        running = true;
    }

    public void resetHint() {
        fill.fillAmount = 1f;
        hideText();
        showMask();
        fill.enabled = true;
    }


    public void runHint() {
        // The widgets are found by name under the grandparent transform. If a name is missing,
        // FindChild gives null and the GetComponent call throws.
        gameObject.transform.parent.parent.FindChild("tiima").GetComponent<Image>().enabled = true;
        gameObject.transform.parent.parent.FindChild("buttonOpen").GetComponent<Image>().enabled = true;
        gameObject.transform.parent.parent.FindChild("buttonOpen").GetComponent<Button>().enabled = true;
        gameObject.transform.parent.parent.FindChild("hintNR").GetComponent<Text>().enabled = false;
        StartCoroutine("waitBeforeRun");
    }


    public void stopHint() {
        running = false;
        gameObject.transform.parent.parent.FindChild("tiima").GetComponent<Image>().enabled = false;
        gameObject.transform.parent.parent.FindChild("buttonOpen").GetComponent<Image>().enabled = false;
        gameObject.transform.parent.parent.FindChild("buttonOpen").GetComponent<Button>().enabled = false;
        gameObject.transform.parent.parent.FindChild("hintNR").GetComponent<Text>().enabled = true;
        StopCoroutine("waitBeforeTimeoutHint");
    }

    /// <summary>
    /// Does the same as a natural timeout, except that timeoutHint is called right away with no
    /// one-second delay and sound 30 is played.
    /// </summary>
    public void skipHint() {

        running = false;
        fill.fillAmount = 0f;
        fill.enabled = false;
        resetTimer();
        showText();
        gameObject.transform.parent.parent.FindChild("tiima").GetComponent<Image>().enabled = false;
        gameObject.transform.parent.parent.FindChild("buttonOpen").GetComponent<Image>().enabled = false;
        gameObject.transform.parent.parent.FindChild("buttonOpen").GetComponent<Button>().enabled = false;
        gameObject.transform.parent.parent.FindChild("hintNR").GetComponent<Text>().enabled = true;
        Camera.main.GetComponent<singleHandler>().timeoutHint();
        GameObject.Find("soundManager").GetComponent<soundHandler>().play(30);

    }

    void showText() {
        // Hiding the mask graphic and enabling the Text at child index 0 of the grandparent
        // depends on that Text being the first child.
        gameObject.transform.parent.GetComponent<Mask>().showMaskGraphic = false;
        Transform hintBar = gameObject.transform.parent.parent;
        hintBar.GetChild(0).GetComponent<Text>().enabled = true;
    }

    void hideText() {
        Transform hintBar = gameObject.transform.parent.parent;
        hintBar.GetChild(0).GetComponent<Text>().enabled = false;
    }

    void showMask() {
        gameObject.transform.parent.GetComponent<Mask>().showMaskGraphic = true;
    }

    void resetTimer() {
        running = false;
        fill.fillAmount = 1f;
    }

    /// <summary>
    /// Shows the hint text and freezes the timer without calling timeoutHint.
    /// </summary>
    public void showHint() {
        fill.enabled = false;
        running = false;
        gameObject.transform.parent.parent.FindChild("tiima").GetComponent<Image>().enabled = false;
        fill.fillAmount = 1f;
        showText();
    }

    void OnDestroy() {
        if (running) {
            // Saves the fill fraction from 0 to 1, not a number of seconds.
            PlayerPrefs.SetFloat(singleHandler.KHINTTIME, fill.fillAmount);
        }


    }


}
