/*
 * Keeps one persistent instance holding the chosen control scheme, stored under the
 * "SelectedControls" PlayerPrefs key as an index from 0 to 3. SetControlSettings stores an index
 * and reloads it, and GetSelectedIndex maps the enum back to that index.
 */
using UnityEngine;

public class ControlSettingsManager : MonoBehaviour
{
    public static ControlSettingsManager Instance;
    public ControlSettingsEnum selectedControlSettings;

    public enum ControlSettingsEnum
    {
        leftRightButton,
        autoturnButton,
        switchLeftRightButton,
        joystick
    }

    private void Awake()
    {
        // The first instance survives scene loads and loads the saved scheme, and any later copy
        // destroys itself.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            LoadControlSettings();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// gets the selected mode as an integer-index; returns -1 on error
    /// </summary>
    /// <returns></returns>
    public int GetSelectedIndex()
    {
        if(selectedControlSettings == ControlSettingsEnum.leftRightButton)
        {
            return 0;
        }
        else if (selectedControlSettings == ControlSettingsEnum.autoturnButton)
        {
            return 1;
        }
        else if (selectedControlSettings == ControlSettingsEnum.switchLeftRightButton)
        {
            return 2;
        }
        else if (selectedControlSettings == ControlSettingsEnum.joystick)
        {
            return 3;
        }
        else
        {
            // Only reached when the field holds a value outside the four named members.
            return -1;
        }

    }

    public void LoadControlSettings()
    {
        int selected = PlayerPrefs.GetInt("SelectedControls", 0);
        // A stored value outside 0–3 matches no branch and leaves selectedControlSettings
        // unchanged.
        if(selected == 0)
        {
            selectedControlSettings = ControlSettingsEnum.leftRightButton;
        }else if (selected == 1)
        {
            selectedControlSettings = ControlSettingsEnum.autoturnButton;
        }
        else if (selected == 2)
        {
            selectedControlSettings = ControlSettingsEnum.switchLeftRightButton;
        }
        else if (selected == 3)
        {
            selectedControlSettings = ControlSettingsEnum.joystick;
        }
    }

    public void SetControlSettings(int id)
    {
        // The index is saved before reloading, so the field comes from the stored value. An id
        // such as 7 is stored, but the field keeps its previous scheme.
        PlayerPrefs.SetInt("SelectedControls", id);
        LoadControlSettings();
    }
}
