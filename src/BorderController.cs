/*
 * Every frame, places up to four border objects just outside the camera's visible area and
 * stretches them along its edges, so they follow camera movement and screen size. An unassigned
 * border is skipped. Each assigned border needs a Collider2D, whose extents push it outward by
 * half its thickness, plus its own offset.
 */
using UnityEngine;

public class BorderController : MonoBehaviour
{
    public Camera myCamera;
    [Space(10)]
    public GameObject topBorder;
    public float topBorderYOffset;
    [Space(10)]
    public GameObject bottomBorder;
    public float bottomBorderYOffset;
    [Space(10)]
    public GameObject leftBorder;
    public float leftBorderXOffset;
    [Space(10)]
    public GameObject rightBorder;
    public float rightBorderXOffset;
    [Space(10)]
    public float zOffset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Subtracting the camera position from the world point of the top-right screen corner
        // leaves x and y as half the visible width and height.
        var halfScreenSize = myCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, zOffset)) - myCamera.transform.position;
        // Top and bottom bars get a fixed y scale of 1 and an x scale 2.1 times the half width,
        // just over the full visible width.
        Vector3 localscale = halfScreenSize;
        localscale.y = 1f;
        localscale.x *= 2.1f;
        Vector3 posVec;
        // Top
        if (topBorder) 
        {
            posVec = myCamera.transform.position;
            // Adding the collider's half height places the bar's inner edge at the screen edge,
            // shifted by the offset.
            posVec.y += halfScreenSize.y + topBorder.GetComponent<Collider2D>().bounds.extents.y + topBorderYOffset;
            posVec.z += zOffset;
            topBorder.transform.position = posVec;
            topBorder.transform.localScale = localscale;
        }
        // Bottom
        if (bottomBorder)
        {
            posVec = myCamera.transform.position;
            posVec.y -= halfScreenSize.y + bottomBorder.GetComponent<Collider2D>().bounds.extents.y + bottomBorderYOffset;
            posVec.z += zOffset;
            bottomBorder.transform.position = posVec;
            bottomBorder.transform.localScale = localscale;
        }

        // Left
        localscale = halfScreenSize;
        // Side bars reuse the same scheme with the axes swapped.
        localscale.x = 1f;
        localscale.y *= 2.1f;
        if (leftBorder)
        {
            posVec = myCamera.transform.position;
            posVec.x -= halfScreenSize.x + leftBorder.GetComponent<Collider2D>().bounds.extents.x + leftBorderXOffset;
            posVec.z += zOffset;
            leftBorder.transform.position = posVec;
            leftBorder.transform.localScale = localscale;
        }

        // Right
        if (rightBorder)
        {
            posVec = myCamera.transform.position;
            posVec.x += halfScreenSize.x + rightBorder.GetComponent<Collider2D>().bounds.extents.x + rightBorderXOffset;
            posVec.z += zOffset;
            rightBorder.transform.position = posVec;
            rightBorder.transform.localScale = localscale;
        }
    }
}
