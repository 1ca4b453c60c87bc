using UnityEngine;

public class DisableOnPlayerCount : MonoBehaviour
{
    public bool disableOnLowerCount;
    public int playerCount = 2;
    public bool disableOnGreaterCount = true;

    private void Start()
    {
        // This local hides the field; the field is reached through this.playerCount.
        int playerCount = PlayerCountManager.Instance.playerCount;
        // Both checks can apply. With the default threshold of 2, the object is hidden when there
        // are more than 2 players.
        if (disableOnGreaterCount && playerCount > this.playerCount)
        {
            gameObject.SetActive(false);
        }
        if (disableOnLowerCount && playerCount <= this.playerCount)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
    }
   
}
