/*
 * Runs start-up work that has to happen once for the app. It keeps its object across scene loads
 * and initializes the localization and question managers only if they are not yet set up. It then
 * copies the saved score into the initial-score key, starts a high score fetch, and initializes
 * the achievement manager.
 */
using UnityEngine;

public class gameInitializer : MonoBehaviour {

    private static gameInitializer instance = null;
    // Use this for initialization
    void Awake () {
        if(instance == null){
            instance = this;
            DontDestroyOnLoad(this);
        } else if(instance != this){
            DestroyImmediate(gameObject);
        }
        // Localization is set up before questions, because the question database table is chosen
        // by the current language.
        if(!localizationManager.instance.isInitalized()){
            localizationManager.instance.Initialize();
        }
        if(!questionManager.instance.isInitalized()){
            questionManager.instance.Initialize();
        }

        // Snapshotting the score at launch lets playerhighscore base the level on this value
        // rather than on the live score.
        PlayerPrefs.SetInt(singlePlayerScore.KINITIALSCORE,PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY));
        highScoreUtils.instance.fetchHighScores();


        RalneNex.achievementmanager.instance.Initialize();
    }


    private void resetPlayerData() {
        PlayerPrefs.DeleteAll();
    }

    private void runTest(){
        print("<<<<<<<<<<<<<<<<<<<<<<<<<< RUNNING TESTS >>>>>>>>>>>>>>>>>>>>>>>>>>");

        for(int i =0;i<9;i++){
            question q4 = questionManager.instance.getQuestion();
            print(q4.answer +" <> "+ new string(q4.rngLetters));
        }
        print("fuuuuu");
        questionManager.instance.getQuestion();
        print("fuuuu fuuuu");

        print("<<<<<<<<<<<<<<<<<<<<<<<< TEST RUN COMPLETED>>>>>>>>>>>>>>>>>>>>>>>>");

    }
}
