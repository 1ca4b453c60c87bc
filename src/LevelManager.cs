/*
 * Keeps one persistent instance that opens an escape canvas when Escape is pressed outside the
 * main menu, and loads levels from its list by index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    public SceneObject[] availableGameLevels;
    public GameObject escapeCanvasPrefab;

    private GameObject escapeCanvas;

    // Start is called before the first frame update
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }else
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        // The null check stops a held key from spawning a canvas every frame, and a new canvas can
        // appear once the existing one is destroyed.
        if (Input.GetKey(KeyCode.Escape) && escapeCanvas == null)
        {
            if (SceneManager.GetActiveScene().name != "MainMenu")
            {
                escapeCanvas = Instantiate(escapeCanvasPrefab, Vector3.zero, Quaternion.identity);
            }
        }
    }

    public void LoadLevel(int levelIndex)
    {
        SceneManager.LoadScene(availableGameLevels[levelIndex]);
    }
}
