/*
 * Adds timeToAdd seconds of boost to the CarMovement of any Player-tagged collider entering this
 * trigger.
 */
using UnityEngine;

public class SpeedBoostPickup : MonoBehaviour
{
    public float timeToAdd = 3f;
    void OnTriggerEnter2D(Collider2D collision) 
    {
        if (collision.CompareTag("Player")) 
        {
            collision.GetComponent<CarMovement>().AddSpeedBoostTime(timeToAdd);
        }
    }
}
