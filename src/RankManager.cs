/*
 * Each frame Update has every CarCheckPointChecker refresh its driven distance, sorts them with
 * CompareCars and hands back positions 1, 2, ... through SetRank. AddCarToFinalPlaceList appends
 * finishers, and that list's order fixes the top ranks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Race scene singleton. Ranks the cars from 1: finished cars first in finishing order, then by
/// checkpoints reached, then by distance to the next checkpoint.
/// </summary>
public class RankManager : MonoBehaviour
{
    public static RankManager Instance;
    public List<CarCheckPointsData> finalPlaceList = new List<CarCheckPointsData>();

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        UpdatePlayerRanks();
    }

    public void UpdatePlayerRanks()
    {
        List<CarCheckPointChecker> cars = new List<CarCheckPointChecker>(FindObjectsOfType<CarCheckPointChecker>());
        for (int i = 0; i < cars.Count; i++)
        {
            // Distances are refreshed first because CompareCars reads distanceToNextCheckPoint.
            cars[i].UpdateDrivenDistance();
        }
        cars.Sort(CompareCars);
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].SetRank(i + 1);
        }
    }

    private int CompareCars(CarCheckPointChecker a, CarCheckPointChecker b)
    {
        int finishedA = finalPlaceList.IndexOf(a.checkPointsData);
        int finishedB = finalPlaceList.IndexOf(b.checkPointsData);
        // IndexOf gives -1 for a car that has not finished; any finished car ranks above every
        // unfinished one.
        if (finishedA >= 0 || finishedB >= 0)
        {
            if (finishedA < 0) return 1;
            if (finishedB < 0) return -1;
            return finishedA.CompareTo(finishedB);
        }
        if (a.checkPointsData.totalCheckpointsReached != b.checkPointsData.totalCheckpointsReached)
        {
            // The arguments are reversed so that more checkpoints sort first: a car with 10
            // reached ranks ahead of one with 9.
            return b.checkPointsData.totalCheckpointsReached.CompareTo(a.checkPointsData.totalCheckpointsReached);
        }
        // When the checkpoint counts are level, the car nearer its next checkpoint ranks higher.
        return a.checkPointsData.distanceToNextCheckPoint.CompareTo(b.checkPointsData.distanceToNextCheckPoint);
    }

    public int GetRankOfCar(int carID)
    {
        CarCheckPointChecker[] cars = FindObjectsOfType<CarCheckPointChecker>();
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i].checkPointsData.carID == carID)
            {
                return cars[i].checkPointsData.currentRank;
            }
        }
        // Gives -1 when no car has this ID; otherwise the rank set by the last UpdatePlayerRanks.
        return -1;
    }

    public void AddCarToFinalPlaceList(CarCheckPointsData data)
    {
        finalPlaceList.Add(data);
    }
}
