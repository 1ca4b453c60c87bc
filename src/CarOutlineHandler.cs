/*
 * Shows the car's outline sprite and tints it with the player colour, or white for a negative
 * player ID; without a ColorManager the outline keeps its existing colour.
 */
using UnityEngine;

public class CarOutlineHandler : MonoBehaviour{

    public GameObject outlineObject;

    private void Start(){
        SetupOutline();
    }

    private void SetupOutline(){
        outlineObject.SetActive(true);
        if(ColorManager.Instance){
            int playerID = GetComponent<CarID>().playerID;
            if(playerID >= 0){
                outlineObject.GetComponent<SpriteRenderer>().color = ColorManager.Instance.playerColors[playerID];
            }
            else{
                outlineObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }
}
