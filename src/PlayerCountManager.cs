using UnityEngine;

public class PlayerCountManager : MonoBehaviour
{
    public static PlayerCountManager Instance;
    public int playerCount = 1;
    public bool botEnabled = true;
    public int minPlayersBotFillCount = 8;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The number of cars that race, as PlayerSelection.VisualizeSelectedPlayers shows them: the
    /// players, filled up with bots to minPlayersBotFillCount, and one bot for a lone player.
    /// </summary>
    public int GetTotalPlayerCount()
    {
        int total = playerCount;
        if (botEnabled && minPlayersBotFillCount > total)
        {
            total = minPlayersBotFillCount;
        }
        if (playerCount == 1 && total < 2)
        {
            total = 2;
        }
        return total;
    }
}
