/*
 * Shows one player's current car: its sprite and outline, four stat sliders and its name, tinted
 * with the player's color. UpdateVisualization reads the saved index from CarSelectionManager.
 * SetCarValues fills the UI from that prefab and stores the choice back, so every car shown is
 * also saved.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CarSelectionUIDisplay : MonoBehaviour
{
    public int playerID;
    public TextMeshProUGUI carTextMesh;
    public Image carImage;
    public Image carOutlineImage;

    public Slider speedSlider;
    public Slider handlingSlider;
    public Slider driftSlider;
    public Slider weightSlider;

    private int currentCarIndex;
    // Start is called before the first frame update
    void Start()
    {
        UpdateVisualization();
    }

    public void UpdateVisualization() 
    {
        Color col = ColorManager.Instance.GetPlayerColor(playerID);
        speedSlider.fillRect.GetComponent<Image>().color = col;
        handlingSlider.fillRect.GetComponent<Image>().color = col;
        driftSlider.fillRect.GetComponent<Image>().color = col;
        weightSlider.fillRect.GetComponent<Image>().color = col;
        carOutlineImage.color = col;
        // Needs CarSelectionManager to have loaded already; playerID indexes its saved array.
        currentCarIndex = CarSelectionManager.Instance.playerSelectedCars[playerID];

        SetCarValues(currentCarIndex);
    }

    public void SetCarValues(int carIndexInSelectionManager) 
    {
        currentCarIndex = carIndexInSelectionManager;
        // The index must be valid for availableCars, and the prefab needs a SpriteRenderer, a
        // CarOutlineHandler and a CarMovement.
        GameObject carObj = CarSelectionManager.Instance.availableCars[carIndexInSelectionManager];

        carImage.sprite = carObj.GetComponent<SpriteRenderer>().sprite;
        carOutlineImage.sprite = carObj.GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().sprite;
        CarMovement carMovement = carObj.GetComponent<CarMovement>();
        speedSlider.value = carMovement.GetSpeedT();
        handlingSlider.value = carMovement.GetSteeringT();
        driftSlider.value = carMovement.GetDriftT();
        weightSlider.value = carMovement.GetWeightT();
        carTextMesh.text = carMovement.carName;
        // Saving here rewrites the file whenever the shown car changes, including on Start.
        CarSelectionManager.Instance.ChangeCar(playerID, carIndexInSelectionManager);
    }

    public int GetCurrentlyShownIndex()
    {
        return currentCarIndex;
    }
}
