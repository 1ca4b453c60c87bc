/*
 * Steers a car around a looping sequence of track points taken from CheckPointPath. Every frame it
 * moves on to the next point once the car is within minCheckPointDistance of it. At random
 * intervals it compares the direction to a jittered copy of that point with the car's right vector
 * and tells CarMovement to turn or go straight. Its max speed is scaled down once, in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarBotControl : MonoBehaviour
{
    private CarMovement carMovement;
    private List<Transform> trackPoints;

    public int currentTargetIndex;
    private Vector3 currentTargetPosition;

    public float minCheckPointDistance = 1f;

    private float currentCheckTimer = 0.0f;
    public float minCheckTimer = 0.1f;
    public float maxCheckTimer = 0.2f;

    public float speedReductionValue = 0.9f; //actually max speed of bot is a little less than the player

    // Start is called before the first frame update
    void Start()
    {
        // Each bot re-evaluates steering on its own random interval, between minCheckTimer and
        // maxCheckTimer seconds.
        currentCheckTimer = Random.Range(minCheckTimer, maxCheckTimer);

        carMovement = this.GetComponent<CarMovement>();

        carMovement.maxSpeed *= speedReductionValue;

        trackPoints = FindObjectOfType<CheckPointPath>().GetTrackPoints();
        UpdateTargetPosition();
    }

    // Update is called once per frame
    void Update()
    {
        // Vector2.Distance ignores z, and this check uses the exact track point, not the jittered
        // target.
        if (Vector2.Distance(transform.position, trackPoints[currentTargetIndex].position) < minCheckPointDistance)
        {
            NextTrackPoint();
        }

        currentCheckTimer -= Time.deltaTime;
        if(currentCheckTimer <= 0)
        {
            Vector3 dirToTarget = currentTargetPosition - transform.position;
            Vector3 carRightDir = transform.right;

            // dirToTarget is not normalized, so the value grows with distance, and the fixed ±0.3
            // band below covers a smaller angle the farther away the target is.
            float dot = AngleDirLeftRight(dirToTarget, carRightDir);

            if (dot > 0.3f)
            {
                //target is right
                carMovement.SetCarDirection(CarMovement.carDirectionEnum.left);
                carMovement.SetSteeringT(1);
            }
            else if (dot < -0.3f)
            {
                //target is left
                carMovement.SetCarDirection(CarMovement.carDirectionEnum.right);
                carMovement.SetSteeringT(1);

            }
            else
            {
                carMovement.SetCarDirection(CarMovement.carDirectionEnum.straight);
            }



            currentCheckTimer = Random.Range(minCheckTimer, maxCheckTimer);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Vector3 dirToTarget = currentTargetPosition - transform.position;
        Vector3 carRightDir = transform.right;

        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + carRightDir);

        float dot = AngleDirLeftRight(dirToTarget, carRightDir);
        if (dot > 0)
        {
            Gizmos.color = Color.black;
        }
        else
        {
            Gizmos.color = Color.yellow;
        }

        Gizmos.DrawLine(transform.position, transform.position + dirToTarget);
    }
    public static float AngleDirLeftRight(Vector2 A, Vector2 B)
    {
        // This is the 2D cross product of B and A. It is zero when they are parallel, and its sign
        // gives the side of B on which A lies. For example, A=(0,1) and B=(1,0) return 1.
        return (-A.x * B.y + A.y * B.x);
    }

    private void NextTrackPoint()
    {
        // After the last point the index wraps to 0, so the path loops.
        if (currentTargetIndex < trackPoints.Count - 1)
        {
            currentTargetIndex++;
        }
        else
        {
            currentTargetIndex = 0;
        }
        UpdateTargetPosition();
    }

    private void UpdateTargetPosition()
    {
        //random dir -> so bots get some diversity
        Vector3 randDir = new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f), 0);
        //changeMinMaxRange Depending on distance
        randDir *= Vector2.Distance(transform.position, trackPoints[currentTargetIndex].position);

        currentTargetPosition = trackPoints[currentTargetIndex].position + randDir;
    }
}
