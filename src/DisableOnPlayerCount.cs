/*
 * Hides this object at start by comparing the current player count with a threshold.
 */
using UnityEngine;

public class DisableOnPlayerCount : MonoBehaviour
{
    public bool disableOnLowerCount;
    public int playerCount = 2;
    public bool disableOnGreaterCount = true;

    private void Start()
    {
        int currentPlayerCount = PlayerCountManager.Instance.playerCount;
        // With threshold 2 and the defaults, three players hide it and two keep it;
        // disableOnLowerCount instead hides it at counts of 2 or fewer.
        if (disableOnGreaterCount && currentPlayerCount > playerCount)
        {
            gameObject.SetActive(false);
        }
        if (disableOnLowerCount && currentPlayerCount <= playerCount)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
    }
   
}
