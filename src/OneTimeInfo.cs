using UnityEngine;

public class OneTimeInfo : MonoBehaviour
{
    //show canvas once
    public GameObject canvasToActivate;
    public string patchCodeString = "InfoSocialShare.4.2018";

    // Start is called before the first frame update
    void Start()
    {
        // -32340 marks a key that was never written. It becomes 1 after the first showing, so each
        // key value opens the canvas once.
        if (PlayerPrefs.GetInt(patchCodeString, -32340) == -32340)
        {
            canvasToActivate.SetActive(true);
            PlayerPrefs.SetInt(patchCodeString, 1);
        }
    }
}
