/*
 * On Awake, enlarges the attached orthographic camera so at least worldWidthInUnits of world width
 * fit on screen; it never shrinks the camera.
 */
using UnityEngine;

public class AdjustCameraSize : MonoBehaviour
{
    public float worldWidthInUnits = 20f;

    void Awake()
    {
        float currentOrthographicSize = GetComponent<Camera>().orthographicSize;
        float screenAspect = (float)Screen.width / Screen.height;
        float calcWorldHeight = worldWidthInUnits / screenAspect;
        // Example: width 20 at a 16:9 aspect gives a height of 11.25, so the size becomes 5.625.
        if (calcWorldHeight / 2 > currentOrthographicSize) 
        {
            GetComponent<Camera>().orthographicSize = calcWorldHeight / 2;
        }
        
    }

    void Start()
    {

    }

    void Update()
    {
        
    }
}
