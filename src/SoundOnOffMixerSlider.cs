using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundOnOffMixerSlider : MonoBehaviour
{
    public AudioMixer myMixer;
    public Slider mySlider;
    public string variableNameOnMixer = "SoundVolume";

    public string playerPrefVariable = "SoundVolume";

    [SerializeField] public float minVolume = -80.0f;  // lowest mixer volume in dB, used as the slider minimum
    [SerializeField] public float maxVolume = 20.0f;   // highest mixer volume in dB, used as the slider maximum


    // Start is called before the first frame update
    void Start()
    {
        if (!mySlider)
        {
            mySlider = GetComponent<Slider>();
        }

        // The range is set before the value, so the loaded value is clamped to -80..20 dB.
        mySlider.minValue = minVolume;
        mySlider.maxValue = maxVolume;

        // The stored value is the dB level itself and goes to the mixer unchanged. Unsaved, it
        // defaults to 1 dB.
        float vol = PlayerPrefs.GetFloat(playerPrefVariable, 1.0f);
        //set value of mixer, to loaded value
        myMixer.SetFloat(variableNameOnMixer, vol);
        mySlider.value = vol;
    }

    public void ChangeSoundVolumeWithSlider()
    {
        // The mixer and PlayerPrefs always receive the same dB value.
        myMixer.SetFloat(variableNameOnMixer, mySlider.value);
        PlayerPrefs.SetFloat(playerPrefVariable, mySlider.value);
    }
}
