/*
 * Moves cars between ground levels when they enter this trigger: high ground puts them on layer 9
 * and ignores sprite masks, while low ground puts them on layer 8 and draws them only outside
 * masks.
 */
using UnityEngine;

public class HighLowGroundTrigger : MonoBehaviour
{
    public bool playerToHighGround = true;
   void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
           
            if(playerToHighGround){
                collision.gameObject.layer = 9;//high level
                collision.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
            }
            else{
                collision.gameObject.layer = 8;//low level
                collision.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
            }
        }
    }
}
