using UnityEngine;

public class ControlSettingsSelector : MonoBehaviour
{
    public ControlSettingsManager.ControlSettingsEnum myControlType;

    // Start is called before the first frame update
    void Start()
    {
        // Checked once, in Start. The object stays hidden even if the scheme changes later.
        if(ControlSettingsManager.Instance.selectedControlSettings != myControlType)
        {
            gameObject.SetActive(false);
        }
    }
}
