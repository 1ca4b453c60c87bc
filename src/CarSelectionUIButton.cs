/*
 * Button that cycles one player's car. Each click advances the matching CarSelectionUIDisplay to
 * the next car, wrapping to 0, then refreshes the player-selection view.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelectionUIButton : MonoBehaviour
{
    public int playerID;
    private CarSelectionUIDisplay mySelectionDisplay;
    // Start is called before the first frame update
    void Start()
    {
        UpdateButtonColor();
        GetComponent<Button>().onClick.AddListener(NextCar);
        GetComponent<Button>().onClick.AddListener(FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers);


        var allDisplays = FindObjectsOfType<CarSelectionUIDisplay>();

        // If several displays share this playerID, the last one found is used.
        for (int i = 0; i < allDisplays.Length; i++) 
        {
            if (allDisplays[i].playerID == playerID) 
            {
                mySelectionDisplay = allDisplays[i];
            }
        }
    }

    public void UpdateButtonColor() 
    {
        Color col = ColorManager.Instance.GetPlayerColor(playerID);
        // Players beyond the active player count get a white button; alpha 0.7 applies in both
        // cases.
        if (playerID >= PlayerCountManager.Instance.playerCount)
        {
            col = Color.white;
        }
        col.a = 0.7f;
        GetComponent<Image>().color = col;
    }

    public void NextCar() 
    {
        Debug.Log("next car");
        int currentCarIndex = mySelectionDisplay.GetCurrentlyShownIndex();
        int availableCarCount = CarSelectionManager.Instance.availableCars.Length;
        // With 3 cars, index 2 wraps to 0; SetCarValues also saves the choice.
        if (currentCarIndex < availableCarCount - 1) 
        {
            mySelectionDisplay.SetCarValues(currentCarIndex + 1);
        }
        else 
        {
            mySelectionDisplay.SetCarValues(0);
        }
    }
}
