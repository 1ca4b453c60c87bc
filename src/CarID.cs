/*
 * Binds on-screen controls to a car at start. For a player ID in range, it scans the scene for the
 * four control types and hands this car's CarMovement to every control whose controlID equals that
 * ID. The controls hide themselves in Awake, so only the ones bound here become visible and
 * usable.
 */
using UnityEngine;

public class CarID : MonoBehaviour
{
    public int playerID;

    void Start()
    {
        // A negative ID, or one at or above the player count, binds no controls, so that car gets
        // no input from these controls.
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

            PlayerControlSwitchButton[] switchControlButtons = FindObjectsOfType<PlayerControlSwitchButton>();
            for (int i = 0; i < switchControlButtons.Length; i++)
            {
                if(switchControlButtons[i].controlID == playerID){
                    switchControlButtons[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }

            PlayerCarControlJoystick[] joystickControllers = FindObjectsOfType<PlayerCarControlJoystick>();
            for (int i = 0; i < joystickControllers.Length; i++)
            {
                if(joystickControllers[i].controlID == playerID){
                    joystickControllers[i].SetPlayerToControl(GetComponent<CarMovement>());
                }
            }
            

        }
    }

}
