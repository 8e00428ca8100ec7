/*
 * Sends the player's score to a remote high score service and downloads the global list into a
 * leaderboard sorted by score. A single instance persists across scenes. Requests go out through
 * WWW with a JSON content type and basic authorization, and a coroutine awaits them, but only the
 * fetch reply is parsed. Parsed rows replace the previous list and are sorted by descending
 * numeric score. Rank and score lookups then read that list. Before any reply arrives, the lookups
 * return -1 or "0". The stored score is sent when the app quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// One leaderboard row, where score stays a string and is parsed to int only for sorting.
/// </summary>
public class aliasHighScorePlayer {

    public string name {get;set;}
    public string score {get;set;}
    public string time {get;set;}

    public aliasHighScorePlayer(){
    }

}


public class highScoreUtils : MonoBehaviour {

    public static highScoreUtils instance;

    private List<aliasHighScorePlayer> m_highScorePlayers;
    // The scheme and host come from the HIGHSCORE_SERVER setting when it is given.
    private static readonly string m_srvHost = Environment.GetEnvironmentVariable("HIGHSCORE_SERVER") ?? "https://highscores.example";
    private static readonly string m_srvUrlSet = m_srvHost + "/restauth/api/v0.1/highscore/set?appID=YOUR_APP_ID";
    private static readonly string m_srvUrlGet = m_srvHost + "/restauth/api/v0.1/highscore/get?appID=YOUR_APP_ID";

    // Use this for initialization
    void Awake () {
        if(instance == null){
            instance = this;
            DontDestroyOnLoad(this);
        } else if(instance != this){
            DestroyImmediate(gameObject);
        }
    }

    public void OnApplicationQuit() {
        sendHighScore(PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY,0).ToString());
        DestroyInstance();
    }

    public void DestroyInstance() {
        instance = null;
    }

    private void sendToSrv(string aData){
        Dictionary<string,string> attrs = new Dictionary<string,string>();
        attrs.Add("Content-Type","application/json");
        attrs.Add("Authorization","Basic "+System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("YOUR_CLIENT_ID:YOUR_CLIENT_SECRET")));
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(aData.ToCharArray());
        // Passing a body makes WWW send a POST.
        WWW www = new WWW(m_srvUrlSet,bytes,attrs);
        StartCoroutine(waitForWWWRequest(www));
    }

    private void fetchFromSrv() {
        Dictionary<string,string> attrs = new Dictionary<string,string>();
        attrs.Add("Content-Type","application/json");
        attrs.Add("Authorization","Basic "+System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("YOUR_CLIENT_ID:YOUR_CLIENT_SECRET")));
        // A null body keeps this request a GET.
        WWW www = new WWW(m_srvUrlGet,null,attrs);
        StartCoroutine(waitForWWWRequest(www,true));
    }


    /// <summary>
    /// When aProcessData is true the reply is parsed into the leaderboard; otherwise only errors are
    /// logged.
    /// </summary>
    private IEnumerator waitForWWWRequest(WWW www,bool aProcessData = false){
        // Yielding the WWW object resumes the coroutine once the request has finished or failed.
        yield return www;
        if(www.error == null){
            if(aProcessData){
                processData(www.text);
            }
        } else {
            Debug.Log("WWW Error: "+ www.error);
        }
    }

    private void processData(string aData){
        if(m_highScorePlayers == null){
            m_highScorePlayers = new List<aliasHighScorePlayer>();
        }
        m_highScorePlayers.Clear();
        // Every single quote in the reply becomes a double quote before parsing, including any
        // inside names.
        aData = aData.Replace('\'','"');
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(aData);
        for(int i =0; i<json.Count; i++){
            aliasHighScorePlayer player = new aliasHighScorePlayer();
            // Each row is read by position: index 1 is the name, 2 the score and 3 the time, while
            // index 0 is skipped.
            player.name = json[i][1];
            player.score = json[i][2];
            player.time = json[i][3];
            m_highScorePlayers.Add(player);
        }
        sortByScore();
    }

    private void sortByScore(){
        m_highScorePlayers.Sort(delegate(aliasHighScorePlayer p1, aliasHighScorePlayer p2) {
            // Comparing p2 with p1 sorts in descending order, so scores 5, 12 and 8 become 12, 8
            // and 5. A non-numeric score makes int.Parse throw.
            return int.Parse(p2.score).CompareTo(int.Parse(p1.score));
        });
    }

    public void sendHighScore(string aScore,string aPlayer = null){
        // All(char.IsDigit) rejects signs and separators such as "-3" or "1,000". An empty string
        // passes, because All is true when there are no characters.
        if(!aScore.All(char.IsDigit)){
            print("Invalid score to send");
            return;
        }
        string qString = "{\"playerId\":\""+SystemInfo.deviceUniqueIdentifier+"\",";

        qString += "\"score\":\"" + aScore + "\",";
        qString += "\"timeStamp\":\"" + aliasUtils.dateTimeToUnixTimestamp(System.DateTime.Now) + "\"}";

        sendToSrv(qString);
    }

    public void fetchHighScores(){
        fetchFromSrv();
    }

    public int getMyGlobalRank(string aName){
        if(m_highScorePlayers == null) return -1;
        else {
            sortByScore();
            // FindIndex gives -1 for an absent name, which the +1 turns into 0, while index 0
            // becomes rank 1.
            return m_highScorePlayers.FindIndex(
                delegate(aliasHighScorePlayer r) {
                    return r.name == aName;
                }
            )+1;
        }
    }

    public string getScoreByRank(int aRankIndex){
        // An out-of-range index or a missing list falls back to "0", which callers can still
        // parse.
        if(m_highScorePlayers == null || aRankIndex < 0 || aRankIndex >= m_highScorePlayers.Count) return "0";
        else {
            return m_highScorePlayers[aRankIndex].score;
        }
    }
}
