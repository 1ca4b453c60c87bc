/*
 * Keeps one persistent instance holding the level chosen by the selection buttons, and
 * LoadSelectedLevel loads whatever was last assigned to selectedLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour
{
    public static LevelSelectionManager Instance;

    public SceneObject selectedLevel;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadSelectedLevel()
    {
        SceneManager.LoadScene(selectedLevel);
    }
}
