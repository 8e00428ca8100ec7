/*
 * Keeps a Text showing energysystem.energy, setting it in Start and updating it whenever
 * fbEnergyChanged is raised while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class singleplayerenergytext : MonoBehaviour {

    Text m_energyText;

    void OnEnable() {
        energysystem.fbEnergyChanged += updateEnergyText;
    }

    void OnDisable() {
        // Unsubscribing here stops the static event from updating a disabled or destroyed object.
        energysystem.fbEnergyChanged -= updateEnergyText;
    }

    private void updateEnergyText() {
        m_energyText.text = energysystem.energy.ToString();
    }

    // Use this for initialization
    void Start() {
        m_energyText = GetComponent<Text>();
        m_energyText.text = energysystem.energy.ToString();
    }
}
