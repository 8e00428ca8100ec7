using UnityEngine;

/// <summary>
/// Shows the static energy value, refreshed every frame.
/// </summary>
public class moneyEnergyText : MonoBehaviour {

    public UnityEngine.UI.Text energyText;
	
	// Update is called once per frame
	void Update () {
        energyText.text = energysystem.energy.ToString();
	}
}
