/*
 * At Start, waits waitingTime seconds once, then activates every object in objectsToEnable
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitAndEnableObject : MonoBehaviour
{
    public float waitingTime;
    public GameObject[] objectsToEnable;
    public bool useRealtime = false;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitAndEnable());
    }

    IEnumerator WaitAndEnable() 
    {
        // Realtime waiting ignores Time.timeScale, so it still finishes while the game is paused
        // at a timeScale of 0.
        if (useRealtime)
        {
            yield return new WaitForSecondsRealtime(waitingTime);
        }
        else
        {
            yield return new WaitForSeconds(waitingTime);
        }
        for (int i = 0; i < objectsToEnable.Length; i++)
        {
            objectsToEnable[i].SetActive(true);
        }
    }
}
