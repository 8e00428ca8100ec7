/*
 * Fills one achievement entry from the achievement manager using its configured ID, then lights
 * its star if that achievement has been reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ralneNexItem : MonoBehaviour {
    public RalneNex.ralneNexConst.ERalneNexId achievementid;

    private Text m_achievementText;
    private Image m_achievementImage;

    private achStar m_achievementStar;

    // Use this for initialization
    void Awake() {
        m_achievementImage = gameObject.GetComponent<Image>();
        m_achievementText = gameObject.GetComponentInChildren<Text>();

        m_achievementStar = gameObject.GetComponent<achStar>();

        string achievementText = string.Empty;
        Sprite achievementSprite = null;

        // An empty text or a null sprite from the manager leaves the entry's existing text or
        // image in place.
        RalneNex.achievementmanager.instance.getTextAndImageForId((int)achievementid, out achievementText, out achievementSprite);

        if (achievementText != string.Empty) {
            m_achievementText.text = achievementText;
        }

        if (achievementSprite != null) {
            m_achievementImage.sprite = achievementSprite;
        }
    }

    /// <summary>
    /// Start runs after the Awake calls of objects loaded with it, so the dimming in achStar's
    /// Awake cannot undo the achieved look set here.
    /// </summary>
    void Start() {
        if (RalneNex.achievementmanager.instance.isAchievementReached((int)achievementid)) {
            m_achievementStar.setAchieved();
        }
    }
}
