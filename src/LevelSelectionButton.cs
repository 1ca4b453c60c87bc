/*
 * UI hooks: one records this button's level in LevelSelectionManager, and the other loads the
 * recorded level.
 */
using UnityEngine;

public class LevelSelectionButton : MonoBehaviour
{
    public SceneObject myLevel;

    public void SelectMyLevel()
    {
        LevelSelectionManager.Instance.selectedLevel = myLevel;
    }

    public void LoadCurrentlySelectedLevel()
    {
        LevelSelectionManager.Instance.LoadSelectedLevel();
    }
}
