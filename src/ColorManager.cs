/*
 * Keeps a colour per player slot plus a working copy that the customization menu edits, and stores
 * the applied colours as JSON in the persistent data folder. On the first Awake it snapshots the
 * built-in colours as the originals, loads any saved colours over the player colours, and then
 * copies the result into the working copy. Apply, Discard and Reset each replace one array with a
 * clone of another. Applied colours persist only once SavePlayerColors is called.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Persistent singleton with the colour of each player slot. The customize colours are the edits
/// made in the customization menu; they become the player colours only through
/// ApplyCustomizedColors.
/// </summary>
public class ColorManager : MonoBehaviour
{
    public static ColorManager Instance;
    public Color[] playerColors = new Color[]
    {
        new Color(0.9f, 0.1f, 0.1f),
        new Color(0.1f, 0.4f, 0.95f),
        new Color(0.1f, 0.8f, 0.2f),
        new Color(1f, 0.85f, 0f),
        new Color(1f, 0.5f, 0f),
        new Color(0.6f, 0.2f, 0.85f),
        new Color(0f, 0.85f, 0.85f),
        new Color(1f, 0.4f, 0.7f),
        new Color(0.55f, 0.35f, 0.15f),
        new Color(0.6f, 1f, 0.2f)
    };

    private Color[] originalColors;
    private Color[] customizeColors;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // Cloned before loading, so the originals stay the built-in defaults even when a save
            // replaces playerColors.
            originalColors = (Color[])playerColors.Clone();
            LoadPlayerColors();
            // Must come after loading, so editing starts from the saved colours rather than the
            // defaults.
            DiscardCustomizedColors();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// White for an id that is no player slot, such as a bot's negative id.
    /// </summary>
    public Color GetPlayerColor(int playerID)
    {
        if (playerID >= 0 && playerID < playerColors.Length)
        {
            return playerColors[playerID];
        }
        return Color.white;
    }

    public Color GetCustomizeColor(int playerID)
    {
        // Unlike GetPlayerColor there is no range check, so a negative or too large id throws
        // IndexOutOfRangeException.
        return customizeColors[playerID];
    }

    public void ChangeCustomizeColor(int playerID, Color color)
    {
        customizeColors[playerID] = color;
    }

    public void ApplyCustomizedColors()
    {
        // Cloning keeps later edits out of the applied colours until the next apply.
        playerColors = (Color[])customizeColors.Clone();
    }

    public void DiscardCustomizedColors()
    {
        customizeColors = (Color[])playerColors.Clone();
    }

    public void ResetCustomizeColorsToOriginalColors()
    {
        customizeColors = (Color[])originalColors.Clone();
    }

    public void SavePlayerColors()
    {
        PlayerColorsData data = new PlayerColorsData();
        data.colors = playerColors;
        // Writes only the applied colours; unapplied edits are not saved.
        File.WriteAllText(Application.persistentDataPath + "/" + "colorInfo.dat", JsonUtility.ToJson(data));
    }

    private void LoadPlayerColors()
    {
        // A missing or unreadable file keeps the original colours.
        if (File.Exists(Application.persistentDataPath + "/" + "colorInfo.dat"))
        {
            PlayerColorsData data = null;
            try
            {
                data = JsonUtility.FromJson<PlayerColorsData>(File.ReadAllText(Application.persistentDataPath + "/" + "colorInfo.dat"));
            }
            catch (ArgumentException)
            {
            }

            // A saved array of a different length than the slots is ignored, as are empty or
            // unparsed data.
            if (data != null && data.colors != null && data.colors.Length == playerColors.Length)
            {
                playerColors = data.colors;
            }
        }
    }
}
[Serializable]
class PlayerColorsData
{
    public Color[] colors;
}
