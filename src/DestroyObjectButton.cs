/*
 * Public hook that destroys the GameObject assigned to objectToDestroy.
 */
using UnityEngine;

public class DestroyObjectButton : MonoBehaviour
{
    public GameObject objectToDestroy;
    public void DestroyObject() 
    {
        Destroy(objectToDestroy);
    }
}
