/*
 * A floating on-screen joystick that steers one car, hidden until CarID binds a car. Pressing
 * moves the background and knob to the touch point; dragging moves the knob and sets direction and
 * steering strength from the drag; releasing or leaving returns the car to straight and puts both
 * graphics back where they started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerCarControlJoystick : MonoBehaviour, IDragHandler,IPointerDownHandler,IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public int controlID;
    public Camera myCamera;
    private CarMovement myPlayer;
    private Vector3 originalPosition;
    public Transform backgroundTransform;
    private Vector3 backgroundTransformOriginalPos;
    public Vector3 leftVector = Vector3.left;
    public Vector3 rightVector = Vector3.right;
    private Vector3 backgroundAnchorPos;

    public float imageAlpha = 0.6f;
    private Vector3 downPosition;

    private void Awake(){
        // Without an assigned camera it uses the main camera for the screen-to-world conversions.
        if(myCamera == null){
            myCamera = Camera.main;
        }
        originalPosition = transform.position;
        backgroundAnchorPos = backgroundTransform.GetComponent<RectTransform>().anchoredPosition;
    
       backgroundTransformOriginalPos = backgroundTransform.position;
         DeactivateButton();
    }

    public void DeactivateButton(){
        GetComponent<Button>().image.enabled = false;
        GetComponent<Button>().interactable=false;
        backgroundTransform.GetComponent<Image>().enabled = false;
    }

     public void SetPlayerToControl(CarMovement pm){
        myPlayer = pm;
        SetButtonColor();
        GetComponent<Button>().image.enabled = true;
        GetComponent<Button>().interactable=true;
        backgroundTransform.GetComponent<Image>().enabled = true;
    }

     public void SetButtonColor(){
        Color col = FindObjectOfType<ColorManager>().GetPlayerColor(controlID);
        col.a = imageAlpha;
        GetComponent<Button>().image.color = col;
    }

    public void GoLeft(){
        // Here GoLeft and GoRight only log; steering comes from OnDrag.
        Debug.Log("Go Left");
    }
    public void GoRight(){
        
        Debug.Log("Go Right");
    }

     public void HandleClick(){
        
    }




    public void OnPointerDown(PointerEventData eventData)
    {
        HandlePointerDown(eventData);
    }

 
    public void OnPointerEnter(PointerEventData eventData){
        
      
    }

    private void HandlePointerDown(PointerEventData eventData){
        

        downPosition = myCamera.ScreenToWorldPoint(eventData.position);

        // The expression reduces to the touch point minus the stored anchored position; z is then
        // zeroed so the graphic stays in the plane.
        backgroundTransform.position = backgroundTransformOriginalPos + (downPosition - backgroundTransformOriginalPos) - backgroundAnchorPos;
        Vector3 pos = backgroundTransform.position;
        pos.z = 0;
        backgroundTransform.position = pos;

        transform.position = backgroundTransform.position;
    }

    public void OnDrag(PointerEventData eventData){
        Vector3 dragPosition = myCamera.ScreenToWorldPoint(eventData.position);

        Vector3 leftWorldPos = downPosition + leftVector;
        Vector3 rightWorldPos = downPosition + rightVector;
        // The knob keeps the same offset from the background as the drag has from the press point.
        transform.position = backgroundTransform.position + (dragPosition - downPosition);
        float joystickOffset = Vector3.Distance(downPosition,dragPosition);
        // Strength is drag distance capped at 1, then times 1.3: a 0.5 drag gives 0.65, and any
        // drag of 1 or more gives 1.3.
        joystickOffset = Mathf.Min(joystickOffset,1);
        
        // Direction is whichever point, the press plus leftVector or the press plus rightVector,
        // is nearer; with the default vectors this is whether the drag lies left or right of the
        // press.
        if(Vector3.Distance(dragPosition,leftWorldPos) < Vector3.Distance(dragPosition,rightWorldPos)){
            myPlayer.SetCarDirection(CarMovement.carDirectionEnum.left);
            myPlayer.SetSteeringT(joystickOffset*1.3f);
        }
        else{
            myPlayer.SetCarDirection(CarMovement.carDirectionEnum.right);
            myPlayer.SetSteeringT(joystickOffset*1.3f);
        }
    }

    public void OnPointerExit(PointerEventData eventData){
        
        GoStraight();
    }

    public void OnPointerUp(PointerEventData eventData){
        
        GoStraight();
    }

     /// <summary>
     /// Only direction is reset; steering strength keeps its value, but CarMovement ignores it
     /// while going straight.
     /// </summary>
     private void GoStraight(){
            
            myPlayer.SetCarDirection(CarMovement.carDirectionEnum.straight);
            backgroundTransform.position = backgroundTransformOriginalPos;
            transform.position = originalPosition;
    }
}
