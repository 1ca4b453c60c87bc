/*
 * At Start, launches one coroutine per entry that waits its t seconds of scaled game time, then
 * deactivates its object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitAndDisableObjects : MonoBehaviour
{
    public ObjectsAndTime[] objectsToDisable;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < objectsToDisable.Length; i++) 
        {
            StartCoroutine(WaitAndDisableObject(objectsToDisable[i].o, objectsToDisable[i].t));
        }
    }

    IEnumerator WaitAndDisableObject(GameObject o, float t) 
    {
        yield return new WaitForSeconds(t);
        o.SetActive(false);
    }

    /// <summary>
    /// Serializable so the object and time pairs can be edited as an Inspector array.
    /// </summary>
    [System.Serializable]
    public class ObjectsAndTime 
    {
        public GameObject o;
        public float t;

    }
}
