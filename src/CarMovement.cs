/*
 * Drives a 2D car with physics. Every fixed step it pushes the car forward along its local right
 * axis, turns it by the steering input, cancels sideways slip, caps speed, and nudges it if it
 * barely moves. Controls set direction and steering strength through setters; checkpoint logic
 * scales top speed; boosts raise it for a time.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CarMovement : MonoBehaviour
{
    /// <summary>
    /// These limits are also the bounds the Get*T methods use to map each stat to 0..1.
    /// </summary>
    [Range(2.0f, 3f)]
    public float maxSpeed = 2.5f;
    [Range(40, 130)]
    public float acceleration = 85f;
    [Range(30, 90)]
    public float steering = 60f;
    [Range(3, 30)]
    public float antiDriftFactor = 17f;
    [Range(100,7000)]
    public float weight = 3500f;

    public string carName;
    private float normalSpeed;
    private float currentSteeringT = 0;
    private float speedBoostTimeLeft = 0;
    public bool isSuperHeavy;
    private Rigidbody2D rb;

    private float stuckTimer;
    private Vector3 lastPos;

    public carDirectionEnum currentDirection;

    void Start(){
        rb = GetComponent<Rigidbody2D>();

        if(isSuperHeavy){
            // Applied once in Start: 3500 becomes 7000.
            weight *= 2f;
        }

        rb.mass = weight;
        normalSpeed = maxSpeed;

        lastPos = transform.position;
    }

    void FixedUpdate(){
        // Mass is reassigned every step so later changes to weight take effect.
        rb.mass = weight;

        if(speedBoostTimeLeft>0){
            // During a boost top speed is 4 whatever the place multiplier; when the time runs out
            // it returns to normalSpeed, dropping any multiplier until SetSpeedMultiplier is
            // called again.
            maxSpeed = 4f;
            speedBoostTimeLeft -= Time.deltaTime;
            if(speedBoostTimeLeft<=0){
                maxSpeed = normalSpeed;
            }
        }

        GainSpeed();
        RotateCar();

        if(rb.velocity.magnitude > maxSpeed){
            rb.velocity = rb.velocity.normalized * maxSpeed;
        }
        // If the car stays within 0.3 units of the last saved spot for over a second, it is
        // shifted 0.1 units along its local backward axis.
        if(Vector2.Distance(transform.position,lastPos) > 0.3f){
            lastPos = transform.position;
            stuckTimer = 0;
        }
        else{
            stuckTimer += Time.deltaTime;
            if(stuckTimer > 1){
                transform.Translate(-Vector3.right * 0.1f);
                stuckTimer = 0f;
            }
        }
    
    }

    private void RotateCar(){
        if(currentDirection == carDirectionEnum.left){
            // Turn rate grows with speed and steering strength, so a stopped car does not turn;
            // left raises the angle, right lowers it.
            rb.rotation += steering * rb.velocity.magnitude * Time.deltaTime * currentSteeringT;
        }
        else if(currentDirection == carDirectionEnum.right){
            rb.rotation -= steering * rb.velocity.magnitude * Time.deltaTime * currentSteeringT;
        }

        // Forward is local right, so velocity along local up is sideways slip; a force along local
        // down, scaled by that slip and by antiDriftFactor squared (17 gives 289), pushes against
        // it.
        float driftForce = Vector2.Dot(rb.velocity,rb.GetRelativeVector(Vector2.up)) * antiDriftFactor * antiDriftFactor;
        Vector2 dirForce = Vector2.down * driftForce;

        rb.AddForce(rb.GetRelativeVector(dirForce * Time.deltaTime) * weight);
    }

    private void GainSpeed(){
        // Scaling by weight keeps acceleration the same whatever the mass.
        Vector2 worldForce = transform.right * acceleration * maxSpeed * Time.deltaTime * weight;
        rb.AddForce(worldForce);
    }

    public void SetSpeedMultiplier(float value){
        // The multiplier always applies to the base speed, so calls replace rather than stack: 2.5
        // with 0.95 gives 2.375.
        maxSpeed = normalSpeed * value;
    }

    public void SetCarDirection(carDirectionEnum dir){
        currentDirection = dir;
    }

    public void SetSteeringT(float t){
        currentSteeringT = t;
    }


    public void AddSpeedBoostTime(float value){
        speedBoostTimeLeft += value;
    }

    public float GetSpeedT(){
        // Maps maxSpeed 2..3 to 0..1: 2.5 gives 0.5, and a boosted 4 gives 2.
        return (maxSpeed - 2f)/(3f-2f);
    }
    public float GetSteeringT(){
        return (steering - 30f)/(90f-30f);
    }
    public float GetDriftT(){
        return (antiDriftFactor - 3f)/(30f-3f);
    }
    public float GetWeightT(){
        return (weight - 100f)/(7000f-100f);
    }


    public enum carDirectionEnum{
        straight,left,right
    }


}
