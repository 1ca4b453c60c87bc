using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Edits the colour of one player slot through ColorManager's customize colours. Changes persist
/// only through ApplyChanges.
/// </summary>
public class PlayerCustomizationScript : MonoBehaviour
{
    public int selectedPlayerID;
    public Image[] myBodyImages; //images to visualize selected color
    public ColorPicker colorPicker;


    // Start is called before the first frame update
    void Start()
    {
        VisualizeCurrentPlayer();
    }
    public void VisualizeCurrentPlayer()
    {
        //update visualiziation of body color
        var colorToUse = ColorManager.Instance.GetCustomizeColor(selectedPlayerID);

        for (int a = 0; a < myBodyImages.Length; a++)
        {
            myBodyImages[a].color = colorToUse;
        }
        // Keeps the picker in sync with the stored colour after a change, reset or redraw.
        colorPicker.CurrentColor = colorToUse;
    }

    public void ChangePlayerColor()
    {
        // Writes the picker colour, then redraws from ColorManager. The images therefore show what
        // ColorManager kept.
        ColorManager.Instance.ChangeCustomizeColor(selectedPlayerID, colorPicker.CurrentColor);
        VisualizeCurrentPlayer();
    }

    public void ApplyChanges()
    {
        //save colors
        ColorManager.Instance.ApplyCustomizedColors();
        // After saving, every open view that draws player colours is refreshed: the menu cars, the
        // display panels and the pick buttons.
        ColorManager.Instance.SavePlayerColors();

        //visualize changes in car selection menu --> FindObjectOfType we load the CarOutlineHandler (for the cars) of each player
        FindObjectOfType<PlayerSelection>().VisualizeSelectedPlayers();

        // visualize changes in player_select menu UI
        CarSelectionUIDisplay[] uiDisplays = FindObjectsOfType<CarSelectionUIDisplay>();
        for(int a = 0; a < uiDisplays.Length; a++)
        {
            uiDisplays[a].UpdateVisualization();
        }

        // visualize changes in player_select menu UI slider buttons
        CarSelectionUIButton[] uiButtons = FindObjectsOfType<CarSelectionUIButton>();
        for (int a = 0; a < uiButtons.Length; a++)
        {
            uiButtons[a].UpdateButtonColor();
        }
    }

    /// <summary>
    /// Nothing is redrawn here. The images keep the edited colour until VisualizeCurrentPlayer runs
    /// again.
    /// </summary>
    public void DiscardAllChanges()
    {
        //discard changes
        ColorManager.Instance.DiscardCustomizedColors();
    }

    public void ResetChanges()
    {
        ColorManager.Instance.ResetCustomizeColorsToOriginalColors();
        VisualizeCurrentPlayer();
    }
}
