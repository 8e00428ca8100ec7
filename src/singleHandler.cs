/*
 * Runs a single-player word round: it loads a question, deals its scrambled letters to the letter
 * buttons, shuffles four hints into the hint bars and builds one empty slot per answer letter.
 * Letter clicks fill the first empty slot and re-check the answer; hint timeouts advance
 * currentHintRunning, cost energy and take a star, and a correct answer scores 6 minus that index.
 * The question, its letters and the hint index are saved in PlayerPrefs so a later start can
 * restore the round. Achievement events are queued and shown one popup at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Timers;
using RalneNex;
using Stores;

public class singleHandler : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs keys: the saved question as id;letters, the fill of the running hint timer read
    /// on restore, and a flag set to 1 once a word has been solved.
    /// </summary>
    public static string KLASTQUESTION = "lastusedq";
    public static string KHINTTIME = "hinttime";
    public static string KSHOWTUTORIAL = "afmshowtutorial";

    /// <summary>
    /// PlayerPrefs key for currentHintRunning; restoreQuestionState reads it back with a default of
    /// 2.
    /// </summary>
    private const string KCURRENTHINTRUNNING = "curhint";

    /// <summary>
    /// Answer length; it sets the slot count, the slot scale and the layout padding.
    /// </summary>
    private int m_charCount;
    private question m_currentQuestion;

    private singlePlayerScore m_scoreHandler;
    private singleTimeText m_singleTimeText;

    /// <summary>
    /// Number of the hint bar whose timer runs: 2 at the start of a word, up to 5 once bar 4 has
    /// timed out, so a correct answer scores from 4 down to 1.
    /// </summary>
    public int currentHintRunning;

    private Vector3 m_initialPosition;
    public GameObject slotPrefab;
    public Canvas slotCanvas;
	public Canvas moneyCanvas;

    public GameObject m_achPopup;
    /// <summary>
    /// Achievement texts waiting for the popup; runAchievementPopup removes the one it shows, so
    /// the list holds only texts not yet shown.
    /// </summary>
    private List<string> achList;
    /// <summary>
    /// True while a popup is showing; new achievement events then only queue until
    /// checkForMoreAchievements clears it.
    /// </summary>
    public bool achPopupOnlyOnce;


    /// <summary>
    /// Streak counters mirrored in PlayerPrefs for achievements: words solved since the last skip,
    /// all solved words, and words solved in a row with a score of 4; skipping resets both streaks.
    /// </summary>
    private int m_nonSkippedCount;
    private int m_totalSolvedWordsCount;
    private int m_solvedWithFirstHintCount;
    private const int KSCOREFROMCORRECTANSWER = 1;
    private timeTracker m_calvefenTimeTracker;

    /// <summary>
    /// The event is static, so the handler is added while enabled and removed on disable; otherwise
    /// the event would keep calling this instance after it is disabled or destroyed.
    /// </summary>
    void OnEnable() {
        achievementmanager.achievementGain += AchievementEvent;
    }

    void OnDisable() {
        achievementmanager.achievementGain -= AchievementEvent;
    }

    void AchievementEvent(object sender, achievementEventArgs e) {

		print("B===3 "+e.achievementText);
		
        // Queued first because runAchievementPopup removes its text from the list; while a popup
        // is showing, the text just waits here.
        achList.Add(e.achievementText);
        if (!achPopupOnlyOnce) {
            runAchievementPopup(e.achievementText);
        } else {
            
        }
        
    }

    /// <summary>
    /// Shows one achievement: the close button is made non-interactable, achGrow plays, 100
    /// particles are emitted, the popup moves from its parked local y of -500 to the local origin,
    /// and the shown text leaves the queue. Remove drops only the first equal entry, so a duplicate
    /// text stays queued.
    /// </summary>
    private void runAchievementPopup(string ach) {
        achPopupOnlyOnce = true;
        m_achPopup.transform.FindChild("achCloseButton").GetComponent<Button>().interactable = false;
        print("running Achievement Popup with: " + ach);
        m_achPopup.GetComponent<Animation>().Play("achGrow");
        m_achPopup.GetComponentInChildren<ParticleSystem>().Emit(100);
        m_achPopup.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        m_achPopup.transform.FindChild("achNameText").GetComponent<Text>().text = ach;
        achList.Remove(ach);
    }

    /// <summary>
    /// Clears the showing flag, then shows the oldest queued achievement, or, when none is left,
    /// stops the animation and slides the popup back to local y -500 over one second.
    /// </summary>
    public void checkForMoreAchievements() {
        achPopupOnlyOnce = false;
        print("checking for more... ");
        if (achList.Count > 0) {
            runAchievementPopup(achList[0]);
        } else {
            m_achPopup.GetComponent<Animation>().Stop();
            iTween.MoveTo(m_achPopup, iTween.Hash("position", new Vector3(0f, -500f, 0f), "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        }
    }

    void Start() {

		m_calvefenTimeTracker = ScriptableObject.CreateInstance<timeTracker>();
        achList = new List<string>();

		m_scoreHandler = Camera.main.GetComponent<singlePlayerScore>();
		m_achPopup = GameObject.Find("achievementPopup");
        // Parks the popup off screen so runAchievementPopup and checkForMoreAchievements can move
        // it in and out.
        m_achPopup.GetComponent<RectTransform>().localPosition = new Vector3(0f, -500f, 0f);



        
        // Streak counters resume from PlayerPrefs, with 0 on a first run.
        m_nonSkippedCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSSKIP, 0);
        m_totalSolvedWordsCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT, 0);
        m_solvedWithFirstHintCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSHINT, 0);


        // A flag of 1 means a word was solved before, so the last saved round is restored and the
        // timer of the restored hint bar is started; otherwise the tutorial question is set up
        // here.
        if(PlayerPrefs.GetInt(KSHOWTUTORIAL, 0) == 1) {
            getWord(false);
            startHint("hintBar" + currentHintRunning);
        } else {
            m_currentQuestion = questionManager.instance.getTutorialQuestion();

            m_charCount = m_currentQuestion.answer.Length;
            print(m_charCount + "  " +m_currentQuestion.answer);
            setCharButtonChars();
            setHints();

            resetHints();
            instantiateLetters();

            // Centers the slots: for 5 letters the padding is 260 - 110 = 150 on each side; from
            // 12 letters up it turns negative, for example 260 - 264 = -4.
            int padding = 260 - (m_charCount * 22);
            slotCanvas.GetComponent<HorizontalLayoutGroup>().padding.left = padding;
            slotCanvas.GetComponent<HorizontalLayoutGroup>().padding.right = padding;

            foreach (GameObject charButton in GameObject.FindGameObjectsWithTag("charButton")) {
                charButton.GetComponent<charButtonText>().disableButton();
            }

            // For each answer letter, the first non-interactable button showing that letter gets
            // setChar with it; the break limits this to one button per letter.
            for (int j = 0; j < m_currentQuestion.answer.Length; j++) {
                foreach (GameObject charButton in GameObject.FindGameObjectsWithTag("charButton")) {
                    if (charButton.GetComponent<charButtonText>().getChar().Equals(m_currentQuestion.answer[j]) && !charButton.gameObject.GetComponent<Button>().interactable) {
                        charButton.GetComponent<charButtonText>().setChar(m_currentQuestion.answer[j]);
                        break;
                    }
                }
            }

            //restore currenthint
            currentHintRunning = PlayerPrefs.GetInt(KCURRENTHINTRUNNING, currentHintRunning);
            // The restored value is replaced by 2, so the loop below runs once, for hintBar2 only,
            // showing its open button and image and hiding its hintNR text instead of starting a
            // timer.
            currentHintRunning = 2;
            for (int index = 2; index <= currentHintRunning; index++) {
                GameObject hintRef = GameObject.Find("hintBar" + index);
                if (index < currentHintRunning) {
                    hintRef.GetComponentInChildren<singleHintTimer>().showHint();
                } else {
                    hintRef.transform.FindChild("buttonOpen").GetComponent<Button>().enabled = true;
                    hintRef.transform.FindChild("buttonOpen").GetComponent<Image>().enabled = true;
                    hintRef.transform.FindChild("hintNR").GetComponent<Text>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Loads a new question, with the hint index back at 2, or the saved one, then rebuilds
    /// letters, hints and slots and saves the question so a later start can restore it.
    /// </summary>
    public void getWord(bool aNewQuestion = true) {
        
        if (aNewQuestion) {
            m_currentQuestion = questionManager.instance.getQuestion();
            currentHintRunning = 2;
        } else {
            m_currentQuestion = restoreLastUsedQuestion();
        }

        m_charCount = m_currentQuestion.answer.Length;

        setCharButtonChars();
        setHints();

        resetHints();
        instantiateLetters();

        //set canvas padding to get letterslots in the middle
        int padding = 260 - (m_charCount * 22);
        slotCanvas.GetComponent<HorizontalLayoutGroup>().padding.left = padding;
        slotCanvas.GetComponent<HorizontalLayoutGroup>().padding.right = padding;

        // Saved before restoreQuestionState, which runs after resetHints so the restored open
        // hints, timer fill and hidden stars are not wiped by the reset.
        storeCurrentQuestion();
        if (!aNewQuestion) {
            restoreQuestionState();
        }

        print(m_currentQuestion.answer + " --------");
    }

    /// <summary>
    /// Replaces all slots with m_charCount empty ones; an empty slot is one whose child button is
    /// disabled, which is what charButtonClicked looks for.
    /// </summary>
    private void instantiateLetters() {
        GameObject[] slotsToDestroy = GameObject.FindGameObjectsWithTag("slot");

        for (int i = slotsToDestroy.Length; i > 0; i--) {
            Destroy(slotsToDestroy[i - 1]);
        }

        // Slot scale from answer length: 7 or fewer letters give 80/80 = 1, 8 letters give 70/80 =
        // 0.875, and 9 or more hit the floor of 65/80 = 0.8125.
        float newScale = Mathf.Clamp(10 * (15 - m_charCount), 65, 80);
        newScale = newScale / 80;
        for (int j = 0; j < m_charCount; j++) {
            Vector3 spawnPoint = new Vector3(0f, 0f, 90f);

            GameObject newGO = (GameObject)Instantiate(slotPrefab, spawnPoint, Quaternion.identity);
            newGO.GetComponent<RawImage>().enabled = true;

            newGO.tag = "slot";

            foreach (Text textelement in newGO.GetComponentsInChildren<Text>()) {
                textelement.text = string.Empty;
                textelement.enabled = false;
            }
            newGO.GetComponentInChildren<Button>().enabled = false;
            foreach (RawImage ri in newGO.GetComponentsInChildren<RawImage>()) {
                if (ri.name.Equals("slotchar")) {
                    ri.enabled = false;
                }
            }

            // Parented to the slot canvas so its HorizontalLayoutGroup lays the slots out; the
            // aspect fitter keeps each slot square by deriving height from width.
            newGO.transform.SetParent(slotCanvas.transform);
            newGO.transform.localScale = new Vector3(newScale, newScale, newScale);

            newGO.AddComponent<AspectRatioFitter>();
            newGO.GetComponent<AspectRatioFitter>().aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            newGO.GetComponent<AspectRatioFitter>().aspectRatio = 1f;
            newGO.transform.position = spawnPoint;
        }
    }

    /// <summary>
    /// Deals rngLetters to the letter buttons in the order FindGameObjectsWithTag returns them;
    /// rngLetters needs at least as many entries as there are buttons.
    /// </summary>
    private void setCharButtonChars() {
        int count = 0;
        foreach (GameObject charButton in GameObject.FindGameObjectsWithTag("charButton")) {
            charButton.GetComponent<charButtonText>().setChar(m_currentQuestion.rngLetters[count]);
            count++;
        }
    }

    private void setHints() {
        string[] hints = { m_currentQuestion.hint_1, m_currentQuestion.hint_2, m_currentQuestion.hint_3, m_currentQuestion.hint_4 };
        System.Random rng = new System.Random();
        int n = hints.Length;
        // Fisher-Yates shuffle: for n from 3 down to 1 it swaps entry n with a random entry from 0
        // to n, so every order of the four hints is equally likely.
        while (n > 1) {
            n--;
            int k = rng.Next(n + 1);
            string val = hints[k];
            hints[k] = hints[n];
            hints[n] = val;
        }

        // Bars 1 to 4 must exist and be active, since GameObject.Find only finds active objects
        // and doSetHints uses the result without a null check.
        doSetHints("hintBar1", hints[0]);
        doSetHints("hintBar2", hints[1]);
        doSetHints("hintBar3", hints[2]);
        doSetHints("hintBar4", hints[3]);
    }

    private void doSetHints(string aTrg, string aHint) {
        GameObject parent = GameObject.Find(aTrg);
        foreach (Text textelements in parent.GetComponentsInChildren<Text>()) {
            if (textelements.name.Equals("hintText")) {
                textelements.text = aHint;
                break;
            }
        }
    }

    /// <summary>
    /// Places the letter in the first empty slot, shows its char image and text, disables the
    /// clicked letter button and checks the answer; with no empty slot left, the letter button
    /// stays enabled but the check still runs.
    /// </summary>
    public void charButtonClicked(string aChar, GameObject aSender) {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("slot")) {
            if (!go.GetComponentInChildren<Button>().enabled) {
                go.GetComponentInChildren<Button>().enabled = true;
                foreach (RawImage ri in go.GetComponentsInChildren<RawImage>()) {
                    if (ri.name.Equals("slotchar")) {
                        ri.enabled = true;
                    }

                }
                foreach (Text textelement in go.GetComponentsInChildren<Text>()) {
                    textelement.enabled = true;
                    textelement.text = aChar;
                }
                aSender.GetComponent<charButtonText>().disableButton();
                break;
            }
        }
        checResult();
    }

    /// <summary>
    /// Joins the first Text of each slot in tag-search order and compares it case-insensitively
    /// with the answer; while any slot is empty the joined string is shorter and cannot match.
    /// </summary>
    private void checResult() {
        string combinedResultString = string.Empty;

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("slot")) {
            combinedResultString += go.GetComponentInChildren<Text>().text;
        }

        if (combinedResultString.ToUpper().Equals(m_currentQuestion.answer.ToUpper())) {
            // GetInt returns 0 when the key is missing, so the first solved word also sets the
            // tutorial flag.
            if (PlayerPrefs.GetInt(KSHOWTUTORIAL) == 0) {
                PlayerPrefs.SetInt(KSHOWTUTORIAL, 1);
                print("set tutorial to 1");

            }

            // Example: solving while bar 2 runs gives 6 - 2 = 4; after bar 4 has timed out the
            // index is 5 and the score is 1.
            int score = 6 - currentHintRunning;
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("stars")) {
                go.GetComponentInChildren<singleStar>().onCorrectAnswer(score);
            }

            m_nonSkippedCount++;
            PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSSKIP, m_nonSkippedCount);

            m_totalSolvedWordsCount++;
            PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT, m_totalSolvedWordsCount);

            print("currentHint: " + currentHintRunning + " | this round score: " + score);
            // Only a score of 4, a word solved before bar 2 timed out, extends the streak; any
            // other score resets it to 0.
            if (score == 4) {
                m_solvedWithFirstHintCount++;
            } else {
                m_solvedWithFirstHintCount = 0;
            }
            PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSHINT, m_solvedWithFirstHintCount);

            m_scoreHandler.setScore(score);

            energysystem.instance.addEnergy(1);

            // May raise achievementGain, which queues or shows a popup through AchievementEvent.
            achievementmanager.instance.checkForAchievents(m_currentQuestion.answer);
            // getWord sets the index to 2 for the new word, resetHints stops the timers, and the
            // saved index becomes 2; the new bar 2 timer starts one second later through
            // delayedStart.
            getWord();
            resetHints();

            PlayerPrefs.SetInt(KCURRENTHINTRUNNING, currentHintRunning);

            highScoreUtils.instance.sendHighScore(PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY, 0).ToString(), null);
            StartCoroutine("delayedStart");
        }
    }

    IEnumerator delayedStart() {
        yield return new WaitForSeconds(1f); // wait a sec
        startHint("hintBar2");
    }

    /// <summary>
    /// Returns a letter to the pool: the first non-interactable letter button showing aChar becomes
    /// interactable again; with duplicate letters only one button is re-enabled per call.
    /// </summary>
    public void slotButtonClicked(string aChar) {
        foreach (GameObject charButton in GameObject.FindGameObjectsWithTag("charButton")) {
            if (charButton.GetComponentInChildren<Text>().text.Equals(aChar) && !charButton.GetComponentInChildren<Button>().interactable) {
                charButton.GetComponentInChildren<Button>().interactable = true;
                break;
            }
        }
    }

    /// <summary>
    /// Triggers each slot's slotButtonHandler as if that slot had been clicked.
    /// </summary>
    public void resetSlots() {
        foreach (GameObject slot in GameObject.FindGameObjectsWithTag("slot")) {
            slot.GetComponentInChildren<slotButtonHandler>().slotButtonClicked();
        }
    }

    /// <summary>
    /// Resets and stops the timer under the third child of every hint bar except bar 1, then sets
    /// the index to 2. Bar names must end in a digit, or int.Parse throws.
    /// </summary>
    private void resetHints() {
        foreach (GameObject hintBar in GameObject.FindGameObjectsWithTag("hintBars")) {
            if (int.Parse(hintBar.transform.name.Substring(hintBar.transform.name.Length - 1, 1)) > 1) {
                hintBar.transform.GetChild(2).GetComponentInChildren<singleHintTimer>().resetHint();
                hintBar.transform.GetChild(2).GetComponentInChildren<singleHintTimer>().stopHint();
            }
        }
        currentHintRunning = 2;
    }

    /// <summary>
    /// Runs the timer of the bar whose name matches; with no match, nothing starts.
    /// </summary>
    public void startHint(string aObj) {
        foreach (GameObject hintBar in GameObject.FindGameObjectsWithTag("hintBars")) {
            if (hintBar.name == aObj) {
                hintBar.transform.GetChild(2).GetComponentInChildren<singleHintTimer>().runHint();
            }
        }
    }

    /// <summary>
    /// Advances to the next hint, costs one energy and saves the new index. The star named starIcon
    /// plus (7 - index) loses a point: bar 2 timing out hits starIcon4, bar 3 starIcon3, bar 4
    /// starIcon2. Past 5, startHint gets names like hintBar6 and the star branch is skipped, so
    /// only energy is spent.
    /// </summary>
    public void timeoutHint() {
        currentHintRunning++;
        energysystem.instance.consumeEnergy();

        if (currentHintRunning != 5) {
            startHint("hintBar" + currentHintRunning);

            if (currentHintRunning < 5) {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("stars")) {
                    if (go.name == "starIcon" + (7 - currentHintRunning)) {
                        go.GetComponentInChildren<singleStar>().losePoint();
                    }
                }
            }
        } else {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("stars")) {
                if (go.name == "starIcon" + (7 - currentHintRunning)) {
                    go.GetComponentInChildren<singleStar>().losePoint();
                }
            }
        }
        PlayerPrefs.SetInt(KCURRENTHINTRUNNING, currentHintRunning);
    }

    /// <summary>
    /// Hides or shows a button by enabling it and setting the alpha of the first CanvasRenderer on
    /// it or its children and its text color; shown buttons under hintBar3 or hintBar4 get empty
    /// text and stay non-interactable.
    /// </summary>
    public static void setButtonVisibility(Button but, bool aHide) {
        print("MIKSI");
        if (aHide) {
            but.enabled = false;
            but.GetComponentInChildren<CanvasRenderer>().SetAlpha(0f);
            but.GetComponentInChildren<Text>().color = Color.clear;
        } else {
            but.enabled = true;
            but.GetComponentInChildren<CanvasRenderer>().SetAlpha(1f);
            but.GetComponentInChildren<Text>().color = Color.black;
            if (but.transform.parent.name.Equals("hintBar3") || but.transform.parent.name.Equals("hintBar4")) {
                but.GetComponentInChildren<Text>().text = string.Empty;
                but.interactable = false;
            }
        }
    }

	/// <summary>
	/// Pauses the running hint timer while the shop is open. With every hint open there is no bar
	/// of the current index, and no timer to pause.
	/// </summary>
	public void openEnergyShop() {
        
        moneyCanvas.gameObject.SetActive(true);
        GameObject hintBar = GameObject.Find("hintBar" + currentHintRunning);
        if (hintBar != null) hintBar.GetComponentInChildren<singleHintTimer>().running = false;
    }

    /// <summary>
    /// Mirrors openEnergyShop: the current bar's timer resumes, and with an index of 5 no bar
    /// matches and nothing changes.
    /// </summary>
    public void closeEnergyShop() {
        moneyCanvas.gameObject.SetActive(false);
        GameObject hintBar = GameObject.Find("hintBar" + currentHintRunning);
        if (hintBar != null) hintBar.GetComponentInChildren<singleHintTimer>().running = true;
    }

    /// <summary>
    /// Saves id;letters, for example id 17 with letters ABC as 17;ABC, so restoreLastUsedQuestion
    /// can rebuild the same scramble.
    /// </summary>
    private void storeCurrentQuestion() {
        string toSave = m_currentQuestion.id + ";";
        for (int i = 0; i < m_currentQuestion.rngLetters.Length; i++) {
            toSave += m_currentQuestion.rngLetters[i];
        }
        PlayerPrefs.SetString(KLASTQUESTION, toSave);
    }

    private question restoreLastUsedQuestion() {
        string savedQuestion = PlayerPrefs.GetString(KLASTQUESTION, string.Empty);
        question ret;

        // Any saved string longer than one character counts as a saved question. Otherwise a fresh
        // question is loaded and the saved hint index is set to 2.
        if (savedQuestion.Length > 1) {
            // The id picks the question and the saved letters replace its own, so the letter
            // buttons get the same scramble as before.
            string[] question = savedQuestion.Split(';');
            ret = questionManager.instance.getQuestion(int.Parse(question[0]));
            ret.rngLetters = question[1].ToCharArray();
        } else {
            PlayerPrefs.SetInt(KCURRENTHINTRUNNING, 2);
            ret = questionManager.instance.getQuestion();
        }
        return ret;
    }

    /// <summary>
    /// Skipping needs energy: at 0 only the click sound plays. Otherwise it costs one energy,
    /// respawns the stars, breaks both streaks and starts bar 2 of a new word at once, without the
    /// delay used after a correct answer.
    /// </summary>
    public void skipButtonClicked() {
        GameObject.Find("soundManager").GetComponent<soundHandler>().play(30);
        if (energysystem.energy == 0) {
            return;
        }

        energysystem.instance.consumeEnergy();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("stars")) {
            go.GetComponentInChildren<singleStar>().respawn();
        }

        m_nonSkippedCount = 0;
        PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSSKIP, m_nonSkippedCount);

        m_solvedWithFirstHintCount = 0;
        PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSHINT, m_solvedWithFirstHintCount);

        getWord();
        resetHints();
        startHint("hintBar2");
    }

    private void restoreQuestionState() {
        // Bars 2 to 4 below the saved index show their hint, and the running bar's fill resumes
        // from KHINTTIME, or 1 when it is unset.
        currentHintRunning = PlayerPrefs.GetInt(KCURRENTHINTRUNNING, 2);
        foreach (GameObject hintBar in GameObject.FindGameObjectsWithTag("hintBars")) {
            int theHintNo = int.Parse(hintBar.transform.name.Substring(hintBar.transform.name.Length - 1));
            if (theHintNo < currentHintRunning && theHintNo > 1 && theHintNo < 5) {
                hintBar.GetComponentInChildren<singleHintTimer>().showHint();
            }
            if (hintBar.name == "hintBar" + currentHintRunning) {
                hintBar.GetComponentInChildren<singleHintTimer>().fill.fillAmount = PlayerPrefs.GetFloat(KHINTTIME, 1f);
            }
        }

        // Maps the index to the lowest star number to hide: 2 gives 5, 3 gives 4, 4 gives 3 and 5
        // gives 2, matching the stars timeoutHint takes. Example: an index of 4 hides stars
        // numbered 3 and up; star 1 is never hidden.
        int nr = 5;
        if (currentHintRunning == 3)
            nr = 4;
        else if (currentHintRunning == 4)
            nr = 3;
        else if (currentHintRunning == 5)
            nr = 2;

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("stars")) {
            int starNr = int.Parse(go.transform.name.Substring(go.transform.name.Length - 1));
            if (starNr > 1 && starNr >= nr) {
                go.GetComponentInChildren<singleStar>().hideStar();
            }
        }
    }

    /// <summary>
    /// Saves the hint index so restoreQuestionState can pick the round up again.
    /// </summary>
    void OnDestroy() {
        PlayerPrefs.SetInt(KCURRENTHINTRUNNING, currentHintRunning);
    }

}
