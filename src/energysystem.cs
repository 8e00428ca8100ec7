/*
 * Keeps the player's energy in a static counter that one persistent instance loads from and saves
 * to PlayerPrefs. Spending stops at zero. The shown gain methods have no upper cap. After ad and
 * amount gains, the achievement manager is asked to check its video and energy achievements.
 * Observers learn of changes through the static fbEnergyChanged event.
 */
using UnityEngine;

public class energysystem : MonoBehaviour {

    public delegate void fbEnrgyChangeEvent();
    public delegate void fbEnrgyReceivedEvent();
    public static int KMAXENERGY = 10;
    /// <summary>
    /// Starts at the maximum, and Awake then replaces it with the saved value, which also defaults
    /// to the maximum.
    /// </summary>
    public static int energy = KMAXENERGY;
    private const string KENERGYTIMER = "energytimer";

    private const string KPLAYERENERGY = "playerenergy";
    private const string KPLAYEROFFLINETIME = "playeroffline";
    private const int KENERGYFROMFACEBOOKPOST = 5;
    public static energysystem instance;

    private void resetTimers(){
        PlayerPrefs.SetInt(KPLAYERENERGY,KMAXENERGY);
        PlayerPrefs.SetInt(KPLAYEROFFLINETIME,int.Parse(aliasUtils.dateTimeToUnixTimestamp(System.DateTime.Now)));
    }

    public static event fbEnrgyChangeEvent fbEnergyChanged;
    public static event fbEnrgyReceivedEvent fbEnergyReceived;

    private void Awake(){
        // A later copy destroys itself, so only the first instance loads and owns the energy.
        if(instance){
            DestroyImmediate(gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
            instance = this;
            energy = PlayerPrefs.GetInt(KPLAYERENERGY,KMAXENERGY);
        }
    }

    public void OnApplicationQuit() {
        PlayerPrefs.SetInt(KPLAYERENERGY,energy);
        // Stores the quit time as a Unix timestamp string parsed to int.
        PlayerPrefs.SetInt(KPLAYEROFFLINETIME,int.Parse(aliasUtils.dateTimeToUnixTimestamp(System.DateTime.Now)));
        DestroyInstance();
    }

    public void DestroyInstance() {
        instance = null;
    }

    public void consumeEnergy(){
        // At zero the call does nothing, so spending energy here never drives it below zero.
        if(energy > 0){
            energy -= 1;
            saveEnergy();
            notifyEnergyObservers();
        }
    }

    public void addEnergyFromAd(){
        energy += 1;
        saveEnergy();
        RalneNex.achievementmanager.instance.checkForVideoAndEnergyAchievents();
        notifyEnergyObservers();
    }

    public void addEnergy(int aAmount){
        energy += aAmount;
        saveEnergy();
        RalneNex.achievementmanager.instance.checkForVideoAndEnergyAchievents();
        notifyEnergyObservers();
    }

    public void addEnergyFromFBPost(){
        energy += KENERGYFROMFACEBOOKPOST;
        saveEnergy();
        if(fbEnergyReceived != null) {
            fbEnergyReceived();
            notifyEnergyObservers();
        }

    }

    private void notifyEnergyObservers(){
        if(fbEnergyChanged != null){
            fbEnergyChanged();
        }
    }

    private void saveEnergy(){
        PlayerPrefs.SetInt(KPLAYERENERGY,energy);
    }
}
