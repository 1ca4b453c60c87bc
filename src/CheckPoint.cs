/*
 * A track gate that tags itself so cars can detect it, and briefly flashes in a car's colour when
 * that car passes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    private Color initialColor;
    public int checkPointIndex;
    private SpriteRenderer myRenderer;

    void Start()
    {
        // CarCheckPointChecker looks for exactly this tag.
        gameObject.tag = "CheckPoint";
        myRenderer = GetComponent<SpriteRenderer>();
        if(myRenderer){
            initialColor = myRenderer.color;
        }

    }

    
    public void Flash(int playerID){
        if(myRenderer){
            StartCoroutine(FlashWithPlayerColor(playerID));
        }
    }

    /// <summary>
    /// Tints at alpha 0.4 for 0.07 seconds, then restores the colour saved in Start, so overlapping
    /// flashes still end on the original colour.
    /// </summary>
    IEnumerator FlashWithPlayerColor(int playerID){
        Color c = ColorManager.Instance.GetPlayerColor(playerID);
        c.a = 0.4f;
        myRenderer.color = c;
        yield return new WaitForSeconds(.07f);
        myRenderer.color = initialColor;
    }
}
