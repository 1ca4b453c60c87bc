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
            int l = controlButtons.Length;
            for (int i = 0; i < l; i++)
            {
                if(controlButtons[i].controlID == playerID){
                    controlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerControlTapButton[] tapControlButtons = FindObjectsOfType<PlayerControlTapButton>();
            int l3 = tapControlButtons.Length;
            for (int i = 0; i < l3; i++)
            {
                if(tapControlButtons[i].controlID == playerID){
                    tapControlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerControlSwitchButton[] switcControlButtons = FindObjectsOfType<PlayerControlSwitchButton>();
            int l4 = switcControlButtons.Length;
            for (int i = 0; i < l4; i++)
            {
                if(switcControlButtons[i].controlID == playerID){
                    switcControlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerCarControlJoystick[] joystickController = FindObjectsOfType<PlayerCarControlJoystick>();
            int l5 = joystickController.Length;
            for (int i = 0; i < l5; i++)
            {
                if(joystickController[i].controlID == playerID){
                    joystickController[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }
            

        }
    }

}
