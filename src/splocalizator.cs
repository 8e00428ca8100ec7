/*
 * Fills the energy panel's labels with localized strings at start; setNewLocale can be called
 * again to refresh them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class splocalizator : MonoBehaviour {

    public Text energyText;
    public Text watchVideoText;
    public Text shareFBText;
    public Text freeText;
    public Text shareFBButtonText;

    public void Start()
    {
        // Any failure, such as an unassigned text field, is printed instead of escaping Start.
        try
        {
            setNewLocale();
        }
        catch (Exception e)
        {
            print(e.Message);
        }
    }

	public void setNewLocale()
    {
        energyText.text = localizationManager.instance.getString("SP_ENERGY");
        watchVideoText.text = localizationManager.instance.getString("SP_VIDEOFORENERGY");
        shareFBText.text = localizationManager.instance.getString("SP_SHAREFB");
        freeText.text = localizationManager.instance.getString("SP_FREE");
    }
	
}
