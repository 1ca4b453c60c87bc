/*
 * A hold button that steers one car in a fixed direction. It hides itself in Awake until CarID
 * binds a car, then shows in that player's colour. Pressing turns at full strength 1, left or
 * right per goLeftOnPointerDown; releasing or sliding off returns the car to straight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerControlButton : MonoBehaviour, IPointerDownHandler,IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public int controlID;
    private CarMovement myPlayer;
    public float imageAlpha = 0.8f;
    public bool goLeftOnPointerDown = true;

    private void Awake(){
        DeactivateButton();
    }

    public void DeactivateButton(){
        GetComponent<Button>().image.enabled = false;
        GetComponent<Button>().interactable=false;
        // GetComponentsInChildren also returns this object's own Image, so every image on the
        // button is hidden.
        Image[] imgs = GetComponentsInChildren<Image>();
        for (int i = 0; i < imgs.Length; i++)
        {
            imgs[i].enabled = false;
        }
    }


    public void SetPlayerToControl(CarMovement pm){
        myPlayer = pm;
        SetButtonColor();
        GetComponent<Button>().image.enabled = true;
        GetComponent<Button>().interactable=true;
        Image[] imgs = GetComponentsInChildren<Image>();
        for (int i = 0; i < imgs.Length; i++)
        {
            imgs[i].enabled = true;
        }
    }

    public void SetButtonColor(){
        // The colour comes from controlID, the value CarID matches against the car's player ID,
        // with its alpha replaced.
        Color col = FindObjectOfType<ColorManager>().GetPlayerColor(controlID);
        col.a = imageAlpha;
        GetComponent<Button>().image.color = col;
    }

    public void GoLeft(){
        myPlayer.SetCarDirection(CarMovement.carDirectionEnum.left);
        myPlayer.SetSteeringT(1);
        Debug.Log("Go Left");
    }
    public void GoRight(){
        myPlayer.SetCarDirection(CarMovement.carDirectionEnum.right);
        myPlayer.SetSteeringT(1);
        Debug.Log("Go Right");
    }

     public void HandleClick(){
        
    }




    public void OnPointerDown(PointerEventData eventData)
    {
        if(goLeftOnPointerDown){
            GoLeft();
        }
        else{
            GoRight();
        }
    }


 
    public void OnPointerEnter(PointerEventData eventData){
        
      
    }

    /// <summary>
    /// Sliding off the button counts as a release.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData){
        Debug.Log("go straight");
        myPlayer.SetCarDirection(CarMovement.carDirectionEnum.straight);
    }

    public void OnPointerUp(PointerEventData eventData){
        Debug.Log("go straight");
        myPlayer.SetCarDirection(CarMovement.carDirectionEnum.straight);
    }
}
