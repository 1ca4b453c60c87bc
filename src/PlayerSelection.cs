/*
 * Drives the player-count menu: it spawns one display-only car per car point, keeps the human
 * player count within minPlayers..maxPlayers, and shows which cars are active. Before every redraw
 * the count is saved to PlayerPrefs and copied into PlayerCountManager, because
 * VisualizeSelectedPlayers reads it from there along with the bot settings and the ColorManager
 * colors.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerSelection : MonoBehaviour
{
    public int playerCount;
    public TextMeshProUGUI playerTextMesh;

    public Button decreaseButton;
    public Button increaseButton;


    public int minPlayers = 1;
    public int maxPlayers = 10;

    public Transform[] carPoints;
    public GameObject[] menuCars;

    // Start is called before the first frame update
    void Start()
    {
        // Defaults to 1.
        playerCount = PlayerPrefs.GetInt("PlayerCount", 1);

        // Clamps the loaded count and disables the button that would leave the range, so a saved
        // 12 becomes 10 with increase disabled.
        if(playerCount >= maxPlayers)
        {
            increaseButton.interactable = false;
            playerCount = maxPlayers;
        }
        if (playerCount <= minPlayers)
        {
            decreaseButton.interactable = false;
            playerCount = minPlayers;
        }
        PlayerCountManager.Instance.playerCount = playerCount;

        SpawnCars();

    }

    private void SpawnCars()
    {
        // Index a picks both the car point and that player's saved car choice, so
        // playerSelectedCars needs at least as many entries as carPoints.
        GameObject[] cars = CarSelectionManager.Instance.availableCars;
        int[] playerSelection = CarSelectionManager.Instance.playerSelectedCars;

        // Holds ten fixed slots, so carPoints must not have more than ten entries.
        menuCars = new GameObject[10];

        for (int a = 0; a < carPoints.Length; a++)
        {
            GameObject newCar = Instantiate(cars[playerSelection[a]], carPoints[a].transform);
            // Movement, checkpoint logic and physics are switched off so the car is for display
            // only.
            newCar.GetComponent<CarMovement>().enabled = false;
            //check point checker replace ranking text with player number on platform
            newCar.GetComponent<CarCheckPointChecker>().rankTextMesh.text = (a+1) + "";
            newCar.GetComponent<CarCheckPointChecker>().enabled = false;
            newCar.GetComponent<Rigidbody2D>().simulated = false;

            //set car id
            newCar.GetComponent<CarID>().playerID = a;
            //set pos
            newCar.transform.position = carPoints[a].transform.position;

            //save car in array for further visualizing of selection
            menuCars[a] = newCar;

        }


        // The first redraw runs after a 0.02 second delay rather than immediately.
        Invoke("VisualizeSelectedPlayers", 0.02f);
    }

    public void VisualizeSelectedPlayers()
    {
        Color[] colors = ColorManager.Instance.playerColors;

        bool botsAreEnabled = PlayerCountManager.Instance.botEnabled;
        int botsToSpawnMin = PlayerCountManager.Instance.minPlayersBotFillCount;
        int activePlayerCount = PlayerCountManager.Instance.playerCount;
        for (int a = 0; a < menuCars.Length; a++)
        {
            // Worked case: with 2 players, bots on and a minimum of 4, cars 0–1 get player colors,
            // cars 2–3 are white and the rest are hidden.
            if(a < activePlayerCount)
            {
                menuCars[a].SetActive(true);
                menuCars[a].GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().color = colors[a];
            }else 
            {
                if(botsAreEnabled == true && botsToSpawnMin > a)
                {
                    //when we have 1 player and set minPlayerBotCount TO 1
                    menuCars[a].SetActive(true);
                    menuCars[a].GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().color = Color.white;
                }else
                {
                    menuCars[a].SetActive(false);
                }
                
            }
        }
        // This uses the local count, and with one player, car 1 is always shown with all its
        // sprites white, even when bots are off.
        if (playerCount != 1)
        {
            playerTextMesh.text = playerCount + " Players";
        }
        else
        {
            playerTextMesh.text = playerCount + " Player";

            //enable bot
            menuCars[1].SetActive(true);
            SpriteRenderer[] renderers = menuCars[1].GetComponentsInChildren<SpriteRenderer>();
            for(int a = 0; a < renderers.Length;a++)
            {
                renderers[a].color = Color.white;
            }
        }

        //update pick button ui visualization
        CarSelectionUIButton[] btns = FindObjectsOfType<CarSelectionUIButton>();
        // Pick buttons recolor themselves in case the player colors have changed.
        for (int b = 0; b < btns.Length; b++)
        {
            btns[b].UpdateButtonColor();
        }

    }

    public void IncreasePlayers()
    {
        playerCount += 1;
        if (playerCount >= maxPlayers)
        {
            increaseButton.interactable = false;
            playerCount = maxPlayers;
        }
        // The count just rose, so the decrease button becomes usable again.
        decreaseButton.interactable = true;


        // The count is saved and published before the redraw so VisualizeSelectedPlayers sees the
        // new value.
        PlayerPrefs.SetInt("PlayerCount", playerCount);

        PlayerCountManager.Instance.playerCount = playerCount;

        VisualizeSelectedPlayers();
    }

    public void DecreasePlayers()
    {
        // Mirrors IncreasePlayers, using the lower bound.
        playerCount -= 1;
        if (playerCount <= minPlayers)
        {
            decreaseButton.interactable = false;
            playerCount = minPlayers;
        }
        increaseButton.interactable = true;

        PlayerPrefs.SetInt("PlayerCount", playerCount);

        PlayerCountManager.Instance.playerCount = playerCount;

        VisualizeSelectedPlayers();
    }
}
