/*
 * Shows the saved control scheme as a set of toggles and saves the scheme whose toggle is on,
 * using each toggle's array position as the index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlSettingsMenu : MonoBehaviour
{
    public Toggle[] myToggles;


    // Start is called before the first frame update
    void Start()
    {
        ControlSettingsManager.Instance.LoadControlSettings();
        //set toggles
        int selectedMode = ControlSettingsManager.Instance.GetSelectedIndex();
        //possible fix if value is -1
        if(selectedMode < 0)
        {
            selectedMode = 0;
        }
        Debug.Log("selectedMode: " + selectedMode);
        myToggles[selectedMode].isOn = true;
    }

    public void HandleToggleChange()
    {
        // Every toggle that is on gets saved in order, so if several are on, the highest index is
        // stored last.
        for(int a = 0; a < myToggles.Length; a++)
        {
            if (myToggles[a].isOn == true)
            {
                ControlSettingsManager.Instance.SetControlSettings(a);
            }
        }
    }
}
