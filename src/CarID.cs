using UnityEngine;

/// <summary>
/// Links a car to every on-screen control whose controlID equals this car's playerID, across all
/// four control kinds.
/// </summary>
public class CarID : MonoBehaviour
{
    public int playerID;

    void Start()
    {
        // Cars with a negative ID or an ID at or beyond the player count get no controls, so they
        // are left undriven.
        if(playerID>=0 && playerID < PlayerCountManager.Instance.playerCount){
            PlayerControlButton[] controlButtons = FindObjectsOfType<PlayerControlButton>();
            for (int i = 0; i < controlButtons.Length; i++)
            {
                if(controlButtons[i].controlID == playerID){
                    controlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerControlTapButton[] tapControlButtons = FindObjectsOfType<PlayerControlTapButton>();
            for (int i = 0; i < tapControlButtons.Length; i++)
            {
                if(tapControlButtons[i].controlID == playerID){
                    tapControlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerControlSwitchButton[] switcControlButtons = FindObjectsOfType<PlayerControlSwitchButton>();
            for (int i = 0; i < switcControlButtons.Length; i++)
            {
                if(switcControlButtons[i].controlID == playerID){
                    switcControlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerCarControlJoystick[] joystickController = FindObjectsOfType<PlayerCarControlJoystick>();
            for (int i = 0; i < joystickController.Length; i++)
            {
                if(joystickController[i].controlID == playerID){
                    joystickController[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }
            

        }
    }

}
