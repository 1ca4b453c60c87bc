/*
 * Tracks one car's progress around the checkpoint loop and feeds it to race ranking. Crossing the
 * expected checkpoint flashes it, advances the next index and lap, asks RankManager to re-rank
 * every car, sets this car's top speed from its place, and spawns particles. CarCheckPointsData
 * holds the figures ranking reads: checkpoints reached, distance to the next one, and current
 * rank. Finishing the last lap adds that data to the final place list.
 */
using UnityEngine;
using TMPro;
[System.Serializable]
public class CarCheckPointsData{
    public int carID;
    public int totalCheckpointsReached;
    /// <summary>
    /// Stays -1 until SetRank first stores a rank.
    /// </summary>
    public int currentRank = -1;
    public float distanceToNextCheckPoint;

    public CarCheckPointsData(int carID,int checkPoints,float distanceToNextCheckPoint){
        this.carID = carID;
        this.totalCheckpointsReached = checkPoints;
        this.distanceToNextCheckPoint = distanceToNextCheckPoint;
    }

}

public class CarCheckPointChecker : MonoBehaviour{
    public int nextCheckPointIndex;
    public int currentLap = 1;
    private int maxLaps = 3;
    public int totalCheckPoints = 5;
    public GameObject checkPointParticles;
    public GameObject lapParticles;
    public GameObject raceEndParticles;
    public CarCheckPointsData checkPointsData;
    private CheckPointPath checkPointPath;
    public TextMeshPro rankTextMesh;


    private void Start(){
        checkPointPath = FindObjectOfType<CheckPointPath>();
        // totalCheckPoints ends up as the last checkpoint index, not the count: six checkpoints
        // give 5.
        totalCheckPoints = checkPointPath.GetCheckPoints().Count - 1;
        checkPointsData = new CarCheckPointsData(GetCarID(),0,0);
        maxLaps = GameManager.Instance.maxLaps;
        // Called once here so the progress data is filled before any ranking reads it.
        UpdateDrivenDistance();
    }


    private void OnTriggerEnter2D(Collider2D collision){
        // A checkpoint crossed out of order is ignored, so a car cannot skip ahead by passing a
        // later gate.
        if(collision.CompareTag("CheckPoint") && (collision.GetComponent<CheckPoint>().checkPointIndex == nextCheckPointIndex)){
            collision.GetComponent<CheckPoint>().Flash(GetCarID());
           
            // The index advances before re-ranking so ranks see the new progress, and speed is set
            // afterwards so it reads the fresh rank.
            NextCheckPoint();
            RankManager.Instance.UpdatePlayerRanks();
            AdjustSpeedByPlace();
            SpawnParticles(checkPointParticles);
        }
    }

    private void SpawnParticles(GameObject partPrefab){
        // A null prefab spawns nothing; otherwise the particles are tinted with the car's player
        // colour.
        if(partPrefab){
            GameObject particles = Instantiate(partPrefab,transform.position, Quaternion.identity);
            particles.GetComponent<ParticleSystem>().startColor = ColorManager.Instance.GetPlayerColor(GetComponent<CarID>().playerID);
        }
    }
    public int GetCarID(){
        return GetComponent<CarID>().playerID;
    }

    public void UpdateDrivenDistance(){
        // Progress is (lap-1)*(totalCheckPoints+1) + nextIndex, as a lap has totalCheckPoints+1
        // checkpoints. With totalCheckPoints 5, lap 2 and next index 3 this is 6+3 = 9. Ranking
        // reads it together with the distance to the next checkpoint.
        checkPointsData.totalCheckpointsReached = ((currentLap - 1) * (totalCheckPoints + 1)) + nextCheckPointIndex;
        // Straight-line distance to the checkpoint the car must reach next, not distance along the
        // track.
        checkPointsData.distanceToNextCheckPoint = Vector2.Distance(transform.position, checkPointPath.GetCheckPoints()[nextCheckPointIndex].transform.position);
    }


    public void SetRank(int rank){
        // The rank text and its animation appear only when the new rank number is lower than the
        // stored one; the rank is stored either way.
        if(rank < checkPointsData.currentRank){
            rankTextMesh.text = rank + "";
            rankTextMesh.GetComponent<Animator>().SetBool("isOpen",true);
        }
        checkPointsData.currentRank = rank;
    }

    private void AdjustSpeedByPlace(){

        // Speed scaling applies only with more than five players. placeT is rank over player
        // count: with 8 players, rank 2 gives 0.25 and a 0.95 multiplier, while rank 8 gives 1.0
        // and 1.05.
        if(PlayerCountManager.Instance.GetTotalPlayerCount()>5){
            float placeT = (float)RankManager.Instance.GetRankOfCar(GetCarID())/PlayerCountManager.Instance.GetTotalPlayerCount();
            if(placeT <= 0.25){
                GetComponent<CarMovement>().SetSpeedMultiplier(0.95f);
            }
            else if(placeT <= 0.35){
                GetComponent<CarMovement>().SetSpeedMultiplier(0.98f);
            }
            else if(placeT <= 0.65){
                GetComponent<CarMovement>().SetSpeedMultiplier(1f);
            }
            else if(placeT <= 0.75){
                GetComponent<CarMovement>().SetSpeedMultiplier(1.02f);
            }
            else{
                GetComponent<CarMovement>().SetSpeedMultiplier(1.05f);
            }
        }
      
    }

    private void NextCheckPoint(){
        // Past the last index the car wraps to 0 and starts a new lap: with totalCheckPoints 5,
        // crossing index 5 sets next to 0 and lap 1 to 2.
        if(nextCheckPointIndex<totalCheckPoints){
            nextCheckPointIndex++;
        }
        else{
            nextCheckPointIndex = 0;
            currentLap++;
            // Laps up to maxLaps spawn lap particles; reaching exactly maxLaps+1 ends the race
            // once, so any later wrap adds nothing.
            if(currentLap<=maxLaps){
                SpawnParticles(lapParticles);
            }
            else if(currentLap == (maxLaps+1)){
                SpawnParticles(raceEndParticles);
                RankManager.Instance.AddCarToFinalPlaceList(checkPointsData);
                

            }
        }
    }



}
