/*
 * Runs one scripted session on the Host frame loop. The menu is built and started, and its buttons
 * are pressed through Click. Then the level is loaded and the race is stepped frame by frame until
 * every bot has finished. Rank changes and the final places are printed, with Name turning car IDs
 * into labels.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads the main menu and uses it as a player would, then loads the level
/// and runs the race on the stand-in's frames.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Reset clears every object and the sceneLoaded handlers, so Register must come after it
        // or the scene builders would be lost.
        Host.Reset();
        Scenes.Register();
        // This only records the scene name; Host builds the menu at the end of the first of these
        // frames.
        SceneManager.LoadScene(Scenes.MainMenu);
        Host.Frames(75);

        PlayerSelection selection = UnityEngine.Object.FindObjectOfType<PlayerSelection>();
        Click(selection.increaseButton);
        Click(UnityEngine.Object.FindObjectsOfType<CarSelectionUIButton>().First(b => b.playerID == 1).GetComponent<Button>());
        BotSelection bots = UnityEngine.Object.FindObjectOfType<BotSelection>();
        bots.myToggle.isOn = true;
        Host.Frames(5);

        Console.WriteLine("Menu: " + selection.playerTextMesh.text + ", " + bots.infoTextMesh.text);
        for (int i = 0; i < PlayerCountManager.Instance.playerCount; i++)
        {
            Console.WriteLine("  Player " + (i + 1) + " drives the " + CarSelectionManager.Instance.GetMovementOfPrefab(CarSelectionManager.Instance.playerSelectedCars[i]).carName);
        }
        Console.WriteLine("  Menu cars: " + string.Concat(selection.menuCars.Select((car, i) =>
            !car.activeSelf ? "-" : car.GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().color.Equals(Color.white) ? "B" : "P")));

        Click(UnityEngine.Object.FindObjectOfType<LevelSelectionButton>().GetComponent<Button>());
        Click(Scenes.playButton);
        // A scene asked for through SceneManager.LoadScene is built at the end of a frame and
        // started in the next, so two frames pass before the cars are counted.
        Host.Frames(2);
        Console.WriteLine("Race in " + SceneManager.GetActiveScene().name + " with " + UnityEngine.Object.FindObjectsOfType<CarID>().Length + " cars");

        // Player 1's finger holds the left button for a moment.
        PlayerControlButton left = UnityEngine.Object.FindObjectsOfType<PlayerControlButton>().First(b => b.controlID == 0 && b.goLeftOnPointerDown);
        left.OnPointerDown(new PointerEventData());
        Host.Frames(30);
        left.OnPointerUp(new PointerEventData());

        CarCheckPointChecker[] cars = UnityEngine.Object.FindObjectsOfType<CarCheckPointChecker>();
        int botCount = cars.Count(c => c.GetCarID() < 0);
        string leaders = "";
        // Bots carry negative IDs, so the race ends once the final place list holds as many
        // negative IDs as there are bots. It also ends after 20000 frames, which is 400 s of game
        // time at 0.02 s a frame.
        for (int frame = 0; frame < 20000 && RankManager.Instance.finalPlaceList.Count(d => d.carID < 0) < botCount; frame++)
        {
            Host.Frame();
            string ranks = string.Join(" ", cars.OrderBy(c => c.checkPointsData.currentRank).Select(c => Name(c.GetCarID())));
            if (ranks != leaders)
            {
                leaders = ranks;
                Console.WriteLine($"{Time.time,6:F1}s  ranks: {ranks}");
            }
        }

        Console.WriteLine("Final places:");
        for (int i = 0; i < RankManager.Instance.finalPlaceList.Count; i++)
        {
            Console.WriteLine("  " + (i + 1) + ". " + Name(RankManager.Instance.finalPlaceList[i].carID));
        }
    }

    static string Name(int carID)
    {
        // 0 gives Player1 and -2 gives Bot2.
        return carID >= 0 ? "Player" + (carID + 1) : "Bot" + (-carID);
    }

    static void Click(Button button)
    {
        // A button that is not interactable is skipped, as a player could not press it.
        if (button.interactable)
        {
            button.onClick.Invoke();
        }
    }
}
