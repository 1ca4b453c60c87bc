/*
 * Loads the saved bot settings into the bot menu controls and into PlayerCountManager, and writes
 * slider and toggle changes back to PlayerPrefs and that manager. Each handler sets the manager
 * fields before calling PlayerSelection.VisualizeSelectedPlayers, because that method reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BotSelection : MonoBehaviour
{
    public Toggle myToggle;
    public Slider mySlider;
    public TextMeshProUGUI infoTextMesh;
    private float timer = 0.0f;

    private bool botsEnabled = true;

    void Start()
    {
        // Any stored value other than 1 counts as disabled, and a missing key defaults to enabled.
        if(PlayerPrefs.GetInt("BotsEnabled", 1) == 1)
        {
            botsEnabled = true;
        }else
        {
            botsEnabled = false;
        }

        // Defaults to 8 when nothing has been saved yet.
        int loadedCount = PlayerPrefs.GetInt("BotCount", 8);
        mySlider.value = loadedCount;
        infoTextMesh.text = "Min. number of cars: " + loadedCount;
        PlayerCountManager.Instance.botEnabled = botsEnabled;

        PlayerCountManager.Instance.minPlayersBotFillCount = loadedCount;

        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers();

        StartCoroutine(WaitAndSetToggle());
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    public void HandleSliderValueChanged()
    {
        // The cast truncates, so a fractional slider value such as 3.7 is stored as 3.
        int newValue = (int)mySlider.value;
        PlayerPrefs.SetInt("BotCount", newValue);

        PlayerCountManager.Instance.minPlayersBotFillCount = newValue;
        infoTextMesh.text = "Min. number of cars: " + newValue;
        //visualize count
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers();
    }

    public void HandleToggleSwitch()
    {

        if (myToggle.isOn == true)
        {
            botsEnabled = true;
            PlayerPrefs.SetInt("BotsEnabled", 1);
        }else
        {
            botsEnabled = false;
            PlayerPrefs.SetInt("BotsEnabled", 0);
        }
        // The slider only matters while bots are on, so its interactability follows the toggle.
        mySlider.interactable = myToggle.isOn;

        PlayerCountManager.Instance.botEnabled = botsEnabled;
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers();

    }

    IEnumerator WaitAndSetToggle()
    {
        // The toggle is set one second after Start rather than inside Start itself.
        yield return new WaitForSeconds(1.0f);
        myToggle.isOn = botsEnabled;
    }
}
