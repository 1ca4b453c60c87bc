/*
 * Collects the track's child transforms and numbers the CheckPoint components among them. Start
 * walks all descendants in hierarchy order, keeping each as a track point and giving each
 * CheckPoint the next index from 0, which sets the order cars must cross them. In the editor,
 * selecting the object draws the points as a closed loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckPointPath : MonoBehaviour
{
    public Color pathColor = Color.blue;
    private List<Transform> nodes = new List<Transform>();
    private List<CheckPoint> checkPoints = new List<CheckPoint>();

 
    void Start(){
        Transform[] pathTransforms = GetComponentsInChildren<Transform>();
        nodes = new List<Transform>();
        int index = 0;
        for (int i = 0; i < pathTransforms.Length; i++)
        {
            // GetComponentsInChildren includes this object itself, so it is skipped.
            if(pathTransforms[i] != transform){
                nodes.Add(pathTransforms[i]);
                if(pathTransforms[i].GetComponent<CheckPoint>()){
                    // Indices follow hierarchy order, so reordering the children changes the
                    // required crossing order.
                    pathTransforms[i].GetComponent<CheckPoint>().checkPointIndex = index;
                    index++;
                    checkPoints.Add(pathTransforms[i].GetComponent<CheckPoint>());
                }
            }
        }
    }

    public List<Transform> GetTrackPoints(){
        return nodes;
    }

    public List<CheckPoint> GetCheckPoints(){
        return checkPoints;
    }

    private void OnDrawGizmosSelected(){
        Gizmos.color = pathColor;
        Transform[] pathTransforms = GetComponentsInChildren<Transform>();
        // The gizmo rebuilds the point list from the hierarchy each time it draws.
        nodes = new List<Transform>();
        for (int i = 0; i < pathTransforms.Length; i++)
        {
            if(pathTransforms[i] != transform){
                nodes.Add(pathTransforms[i]);
            }
        }
        for (int i = 0; i < nodes.Count; i++)
        {
            Vector3 curNode = nodes[i].position;
            Vector3 oldNode = Vector3.zero;
            if(i>0){
                oldNode = nodes[i-1].position;
            }
            else if(i == 0 && nodes.Count > 1){
                oldNode = nodes[nodes.Count - 1].position;
            }
            Gizmos.DrawLine(oldNode,curNode);
        }
    }
}
