using UnityEngine;

/// <summary>
/// Stores only a level reference set in the inspector.
/// </summary>
public class LoadLevelByManager : MonoBehaviour
{
    public SceneObject levelToLoad;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
