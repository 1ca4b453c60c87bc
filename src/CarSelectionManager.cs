/*
 * Keeps a single persistent instance holding each player's chosen car index. It loads the indexes
 * from a JSON file in persistentDataPath on startup and rewrites that file on every change. UI
 * code reads the car prefabs and writes choices through the static Instance.
 */
using System;
using System.IO;
using UnityEngine;

public class CarSelectionManager : MonoBehaviour
{
    public static CarSelectionManager Instance;
    public GameObject[] availableCars;
    public GameObject[] availableBotCars;
    public int[] playerSelectedCars;

    private void Awake()
    {
        // A later copy destroys itself, so only the first instance and its loaded data remain.
        if (Instance == null) 
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            LoadPlayerCars();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public CarMovement GetMovementOfPrefab(int index)
    {
        return availableCars[index].GetComponent<CarMovement>();
    }

    public void ChangeCar(int playerIndex, int carIndex) 
    {
        playerSelectedCars[playerIndex] = carIndex;
        SaveSelectedCars();
    }

    public void LoadPlayerCars()
    {
        if (File.Exists(Application.persistentDataPath + "/" + "carInfo.dat") ) 
        {
            Debug.Log("Load cars...");
            SelectedCarsData data = null;
            try
            {
                // Malformed JSON throws ArgumentException, which is swallowed so the defaults
                // below are used instead.
                data = JsonUtility.FromJson<SelectedCarsData>(File.ReadAllText(Application.persistentDataPath + "/" + "carInfo.dat"));
            }
            catch (ArgumentException)
            {
            }

            if (data != null && data.selectedIndexes != null)
            {
                playerSelectedCars = data.selectedIndexes;
                Debug.Log("Cars loaded");
                return;
            }
        }

        Debug.Log("Cars file does not exist, creating file ...");
        // Fallback for a missing, unreadable or empty file: ten players, all on car 0, written
        // back to disk at once.
        playerSelectedCars = new int[10];
        for (int i = 0; i < playerSelectedCars.Length; i++)
        {
            playerSelectedCars[i] = 0;
        }
        SaveSelectedCars();
    }

    void SaveSelectedCars() 
    {
        SelectedCarsData data = new SelectedCarsData();
        data.selectedIndexes = playerSelectedCars;
        File.WriteAllText(Application.persistentDataPath + "/" + "carInfo.dat", JsonUtility.ToJson(data));
    }
}
[Serializable]
class SelectedCarsData
{
    public int[] selectedIndexes;
}
