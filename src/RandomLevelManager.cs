/*
 * Holds a scene list and returns one scene at random, and because the integer Random.Range
 * excludes its maximum, each entry is equally likely.
 */
using UnityEngine;

public class RandomLevelManager : MonoBehaviour
{
    public static RandomLevelManager Instance;
    public SceneObject[] availableScenes;

    // Start is called before the first frame update
    void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
    }

    public SceneObject GetRandomScene()
    {
       return availableScenes[Random.Range(0, availableScenes.Length)];
    }
}
