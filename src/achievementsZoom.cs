/*
 * Zooms a clicked achievement star into focus and back. clickToggle remembers the star, slides the
 * achievement holder down, moves and enlarges the star, and widens its label; resetStars reverses
 * this, returning the star to the position stored in its achStar component.
 */
using UnityEngine;

public class achievementsZoom : MonoBehaviour
{

    GameObject m_starbutton;
    GameObject m_startext;
    GameObject m_resetStarsButton;
    GameObject m_achHolder;

    // Use this for initialization
    void Start()
    {
        m_resetStarsButton = transform.FindChild("resetStarsButton").gameObject;
        m_achHolder = transform.FindChild("achHolder").gameObject;

        // The reset button stays hidden until a star has been zoomed.
        m_resetStarsButton.SetActive(false);
    }

    public void clickToggle(GameObject clickedObj)
    {
        m_starbutton = clickedObj;
        // The star's first child is taken as its label.
        m_startext = m_starbutton.transform.GetChild(0).gameObject;

        m_resetStarsButton.SetActive(true);

        // All tweens use local positions and last one second, so the holder and star move
        // together.
        iTween.MoveTo(m_achHolder, iTween.Hash("position", new Vector3(-120f, -400f, 6.25f), "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        iTween.MoveTo(m_starbutton, iTween.Hash("position", new Vector3(535f, 450f, 0f), "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        iTween.ScaleTo(m_starbutton, iTween.Hash("scale", new Vector3(2.75f, 2.75f, 2.75f), "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        m_startext.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 30f);
    }

    /// <summary>
    /// Requires a prior clickToggle, since it uses the stored star.
    /// </summary>
    public void resetStars()
    {
        m_resetStarsButton.SetActive(false);
        iTween.MoveTo(m_achHolder, iTween.Hash("position", new Vector3(-120f, -75f, 6.25f), "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        iTween.MoveTo(m_starbutton, iTween.Hash("position", m_starbutton.GetComponent<achStar>().myPos, "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        iTween.ScaleTo(m_starbutton, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 1f, "easetype", "easeInOutCubic", "islocal", true));
        if (m_startext != null) {
            m_startext.GetComponent<RectTransform>().sizeDelta = new Vector2(145f, 30f);
        }
    }

}
