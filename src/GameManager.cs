using UnityEngine;

/// <summary>
/// Race scene singleton. Spawns the cars that race at the start positions: the players' chosen
/// cars first, then bots up to PlayerCountManager.GetTotalPlayerCount().
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int maxLaps = 3;
    public Transform[] startPositions;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SpawnCars();
    }

    private void SpawnCars()
    {
        CarSelectionManager carSelection = CarSelectionManager.Instance;
        int playerCount = PlayerCountManager.Instance.playerCount;
        int totalCount = PlayerCountManager.Instance.GetTotalPlayerCount();

        for (int i = 0; i < totalCount; i++)
        {
            GameObject prefab;
            int playerID;
            if (i < playerCount)
            {
                prefab = carSelection.availableCars[carSelection.playerSelectedCars[i]];
                playerID = i;
            }
            else
            {
                // Bots take the bot cars in turn and get ids -1, -2, ..., so they get no controls
                // and white outlines, and each car keeps an id of its own for ranking.
                int botIndex = i - playerCount;
                prefab = carSelection.availableBotCars[botIndex % carSelection.availableBotCars.Length];
                playerID = -(botIndex + 1);
            }
            GameObject car = Instantiate(prefab, startPositions[i].position, startPositions[i].rotation);
            car.GetComponent<CarID>().playerID = playerID;
        }
    }
}
