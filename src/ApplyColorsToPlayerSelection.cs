using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ApplyColorsToPlayerSelection : MonoBehaviour
{
    public GameObject[] players;
    // Start is called before the first frame update
    void Start()
    {
        //add small delay to prevent crash
        StartCoroutine(ApplyColor());


    }
    /// <summary>
    /// Colours are read only after 0.07 s, not during Start itself.
    /// </summary>
    IEnumerator ApplyColor()
    {
        yield return new WaitForSeconds(0.07f);
        Color[] colors = ColorManager.Instance.playerColors;
        for (int b = 0; b < players.Length; b++)
        {
            players[b].GetComponent<Image>().color = colors[b];
        }
    }
}
