/*
 * Like the switch button, each press steers at full strength the opposite way from the last press,
 * but release and exit do nothing, so the car keeps turning that way until the next tap. It stays
 * hidden until CarID binds a car.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerControlTapButton : MonoBehaviour, IPointerDownHandler,IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public int controlID;
    private CarMovement myPlayer;
    public bool lastDirLeft = false;
    public float imageAlpha = 0.8f;
    private void Awake(){
        DeactivateButton();
    }

    public void DeactivateButton(){
        GetComponent<Button>().image.enabled = false;
        GetComponent<Button>().interactable=false;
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

     public void HandleTap(){
        // With lastDirLeft false at start, taps go left, right, left; the flag flips after every
        // tap.
        if(lastDirLeft){
            GoRight();
        }
        else{
             GoLeft();
        }
        lastDirLeft = !lastDirLeft;
    }




    public void OnPointerDown(PointerEventData eventData)
    {
        HandleTap();
    }


 
    public void OnPointerEnter(PointerEventData eventData){
        
      
    }

    /// <summary>
    /// No reset here: steering persists after the finger leaves or lifts.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData){
        
    }

    public void OnPointerUp(PointerEventData eventData){
       
    }
}
