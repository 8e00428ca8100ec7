/*
 * Serves random questions without repeating them across sessions. Initialize loads every question
 * for the current language, restores the used ids from PlayerPrefs, and builds the pool from
 * questions whose ids are not among them. When fewer than one unused question remains, the pool is
 * refilled with all questions and the used ids are forgotten. getQuestion removes its pick from
 * the pool, records the pick's id, and pads the answer with random letters to eighteen characters
 * before shuffling them. Used ids are written back when the instance is destroyed or the app
 * quits. For Chinese, the padding characters come from the question texts themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using System.Text;



public class questionManager : MonoBehaviour {

    private static string ALIASUSEDIDSKEY = "aliasuik";
    public static questionManager instance = null;
    private dbhandler m_dbHandler;
    private List<question> m_allQuestions;
    private List<question> m_Questions;
    private List<int> m_usedIds; 
    /// <summary>
    /// Refill threshold: the pool is reset once the number of unused questions drops below this
    /// value.
    /// </summary>
    private const int MINQUESTIONLIMIT = 1;
    /// <summary>
    /// Size of the letter set offered for each question; answers this long or longer get no
    /// padding.
    /// </summary>
    private const int KMAXCHARLNEGHT = 18;
    private bool m_initialized = false;
    private char [] m_nonWesternLatinChars;
    private bool m_nonWesterLatinUsed = false;


    public void OnApplicationQuit() {
        DestroyInstance();
    }

    public void DestroyInstance() {
        doStoreUsedIds();
        instance = null;
    }

	void Awake () {
        if(instance == null){
            instance = this;
            DontDestroyOnLoad(this);
        } else if(instance != this){
            DestroyImmediate(gameObject);
        }
    }
	// Use this for initialization
	public void Initialize () {
        // Used ids have to be loaded before the pool is built, because both the reset check and
        // the filter read them.
        m_usedIds = getUsedIds();
        if (m_dbHandler != null) {
            m_dbHandler = null;
        }
        m_dbHandler = new dbhandler();

        try{
            m_allQuestions = m_dbHandler.populateQuestions();

            // After a reset the pool already holds every question, so the filter is skipped.
            if(!resetQuestionsIfNeeded()){
                if(m_Questions != null) {
                    m_Questions.Clear();
                } else {
                    m_Questions = new List<question>();
                }
                for(int i = 0; i < m_allQuestions.Count; i++) {
                    // With question ids 1, 2 and 3 and used ids {2}, for example, the pool ends up
                    // holding questions 1 and 3.
                    if(!m_usedIds.Exists(delegate(int e) {
                            return e == m_allQuestions[i].id;
                        })) {
                        m_Questions.Add(m_allQuestions[i]);
                    }

                }
            }
            m_nonWesterLatinUsed = checkIfNonWesterLatinUsed();
            if(m_nonWesterLatinUsed){
                print ("populata non western beg at: "+DateTime.Now.ToLongTimeString());
                populateNonWesternLatinChars();
                print ("populata non western end at: "+DateTime.Now.ToLongTimeString());
            }
        }catch(Exception e){
            Debug.Log("cache filling exception " + e.Message);
            // The exception is rethrown, so m_initialized stays false after a failed load.
            throw e;
        }
        m_initialized = true;
    }

    private bool resetQuestionsIfNeeded(){
        bool retval = false;
        // With 100 questions and 100 used ids, 0 < 1 holds, so the pool gets all 100 questions
        // again and the stored ids are deleted.
        if((m_allQuestions.Count - m_usedIds.Count) < MINQUESTIONLIMIT) {
            m_Questions = new List<question>(m_allQuestions);
            m_usedIds.Clear();
            PlayerPrefs.DeleteKey(ALIASUSEDIDSKEY);
            retval = true;
        }
        return retval;

    }

    private static int rng(int aMin, int aTop) {
        // Unity's integer Range excludes the top value, so indexes run from 0 to Count-1.
        return UnityEngine.Random.Range(aMin,aTop);
    }

    public question getQuestion() {

        int rnd = rng(0,m_Questions.Count);
        question p = m_Questions[rnd];
        // The id is recorded before the reset check so that the used count includes this pick.
        m_usedIds.Add(p.id);
        m_Questions.RemoveAt(rnd);
        //Current pool is out of questions, do something to fill it up
        resetQuestionsIfNeeded();
        string temp = p.answer;
        // A 5-letter answer gets 13 random letters to reach 18, while a longer answer gets none
        // because the loop runs zero times.
        var total = (KMAXCHARLNEGHT - temp.Length);
        for(int i = 0; i < total;i++) {
            temp += getRandomChars();
        }
        p.rngLetters = suffle(temp);
        return p;
    }

    public question getQuestion(int id){
        // Searches all questions, not just the pool, and Find returns null when no id matches.
        question p = m_allQuestions.Find(
                    delegate(question x) {
                        return x.id == id;
                        }
                    );
        return p;
    }

    private char [] suffle (string aOrg) {
        char[] array = aOrg.ToCharArray();
        System.Random rng = new System.Random();
        int n = array.Length;
        // Fisher-Yates shuffle: each position, from the end down, swaps with a random index at or
        // below it.
        while (n > 1) {
            n--;
            int k = rng.Next(n + 1);
            char value = array[k];
            array[k] = array[n];
            array[n] = value;
        }
        // Upper-casing after the shuffle makes the lowercase padding letters match the upper-cased
        // answer.
        return new string(array).ToUpper().ToCharArray();
    }

    private void doStoreUsedIds() {
        // With no used ids nothing is written, so a key that a reset deleted stays deleted.
        if(m_usedIds.Count == 0) return;

        var builder = new StringBuilder();
        for(int i =0; i<m_usedIds.Count;i++) {
            // Ids are joined by '|', for example 4|17|9, and the trailing separator is trimmed
            // before saving.
            builder.Append(m_usedIds[i]).Append("|");
        }
        try {
            PlayerPrefs.SetString(ALIASUSEDIDSKEY,builder.ToString().TrimEnd('|'));
        } catch(Exception e) {
            print(e.Message);
        }
    }

    private static System.Collections.Generic.List<int> getUsedIds(){
        var tempList = new System.Collections.Generic.List<int>();
        if(PlayerPrefs.HasKey(ALIASUSEDIDSKEY)){
            // Splitting on '|' reverses doStoreUsedIds, which never writes an empty value that
            // Convert.ToInt32 would reject.
            String[] temp = PlayerPrefs.GetString(ALIASUSEDIDSKEY).Split("|"[0]);
            for(int i =0; i<temp.Length; i++){
                tempList.Add(Convert.ToInt32(temp[i]));
            }
        }
        return tempList;
    }

    public question getTutorialQuestion() {
        // Always returns the first loaded question, and neither removes it from the pool nor marks
        // it as used.
        question p = m_allQuestions[0];
        string temp = p.answer;
        var total = KMAXCHARLNEGHT - temp.Length;
        for(int i = 0; i < total;i++) {
            temp += getRandomChars();
        }
        p.rngLetters = suffle(temp);
        return p;
    }

    public bool isInitalized() {
        return m_initialized;
    }

    private void populateNonWesternLatinChars() {

        string tempDb = string.Empty;
        for(int i = 0; i<m_allQuestions.Count; i++){
            tempDb += m_allQuestions[i].getCombinedStrings();
        }
        // Whitespace is stripped so that spaces never appear among the padding characters.
        tempDb = Regex.Replace(tempDb, @"\s+", string.Empty);
        // Distinct keeps one copy of each character, so common characters are drawn no more often
        // than rare ones.
        m_nonWesternLatinChars = tempDb.Distinct().ToArray();
        print (new string(m_nonWesternLatinChars));
    }

    private bool checkIfNonWesterLatinUsed() {
        bool retval = false;
        string tempLS = localizationManager.getCurrentLanguage();
        //The reason we use by name is that it is supposed to be more portable
        if(tempLS.Equals(SystemLanguage.Chinese.ToString())) {
            retval = true;
        }
        return retval;
    }

    private string getRandomChars(){
        string temp = string.Empty;

        if(m_nonWesterLatinUsed){
            // The array is filled only when Chinese is in use, which is also the only case in
            // which this branch runs.
            temp = randomLetter.GetLetter(m_nonWesternLatinChars).ToString();
        } else {
            temp = randomLetter.GetLetter().ToString();
        }
        return temp;
    }


}
