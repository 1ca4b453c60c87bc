/*
 * Tints this UI Image with the given player's colour and chosen alpha at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerImageColor : MonoBehaviour{

    public int playerID;
    public float imageAlpha = 1;

    void Start(){
        Color col = ColorManager.Instance.GetPlayerColor(playerID);
        col.a = imageAlpha;
        GetComponent<Image>().color = col;
    }

}
