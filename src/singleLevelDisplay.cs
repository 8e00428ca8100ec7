/*
 * Shows the player's level and progress from the saved score, at 19 points per level. moveFill
 * animates the bar one point forward with iTween and rolls over to the next level when the bar is
 * full.
 */
using UnityEngine;
using UnityEngine.UI;

public class singleLevelDisplay : MonoBehaviour {
    int m_playerScore;    int m_playerLevel;
    int m_playerWaypoint;

    public GameObject m_fillGameObject;
    public Image m_fill;
    public Text m_leveltext;

    float singleWaypoint;

    void Awake() {
        m_fill = m_fillGameObject.GetComponent<Image>();
        singleWaypoint = 1 / 19f;

        m_playerScore = PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY, 0);
        m_playerLevel = (int)Mathf.Floor(m_playerScore / 19f);
        // This comes down to score mod 19. Example: score 45 gives level 2 and waypoint 19 - (57 -
        // 45) = 7, so the fill is 7/19 ≈ 0.368.
        m_playerWaypoint = 19 - ((m_playerLevel * 19 + 19) - m_playerScore);
        m_fill.fillAmount = m_playerWaypoint * singleWaypoint;
        targetValue = m_fill.fillAmount;

        m_leveltext.text = m_playerLevel.ToString();
    }

    /// <summary>
    /// iTween calls this by name through "onupdate" on each step of the tween.
    /// </summary>
    private void fillUpdate(float fillFloat) {
        m_fill.fillAmount = fillFloat;
    }

    bool updating;
    float targetValue;
    public void moveFill() {
        // The 0.999 threshold absorbs the float error from adding 1/19 nineteen times. After a
        // full bar, the next call starts the bar over at one step and raises the level.
        if (targetValue < 0.999f) {
            targetValue += singleWaypoint;

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", m_fill.fillAmount,
                "to", targetValue,
                "time", 0.35f,
                "onupdate", "fillUpdate",
                "easetype", "linear"));

        }
        else {
            targetValue = singleWaypoint;
            m_fill.fillAmount = 0f;
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", m_fill.fillAmount,
                "to", targetValue,
                "time", 0.35f,
                "onupdate", "fillUpdate",
                "easetype", "linear"));
            // The level is read back from the displayed text, so that text must stay a plain
            // integer.
            m_leveltext.text = (int.Parse(m_leveltext.text) + 1).ToString();
        }

    }
}
