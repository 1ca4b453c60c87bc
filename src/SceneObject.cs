using System;

/// <summary>
/// A reference to a scene by its name, as the inspector stores it. Converts to the name, so it can
/// be handed to SceneManager.LoadScene.
/// </summary>
[Serializable]
public class SceneObject
{
    public string sceneName;

    public SceneObject(string sceneName)
    {
        this.sceneName = sceneName;
    }

    public static implicit operator string(SceneObject sceneObject)
    {
        return sceneObject.sceneName;
    }

    public static implicit operator SceneObject(string sceneName)
    {
        return new SceneObject(sceneName);
    }
}
