/*
 * Drives whole races through the main menu, and checks spawning, car physics, pickups, ground
 * levels, each steering scheme, checkpoints, ranking, catch-up speed, camera fit, level loading
 * and the pause menu. Most tests go through Race, which resets the game, writes the saved settings
 * and only then clicks into a level, so the level reads those settings when it loads. Cars are
 * looked up by player ID: players have IDs from 0 up and bots have negative IDs. Time moves only
 * when a test steps frames, so each assertion follows a known number of frames. The tests share
 * static state such as PlayerPrefs and RankManager.Instance, and parallel test runs are turned off
 * for the assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// The settings are written after Play.Reset and before Play.Race loads any scene. Bools are
    /// stored as 1 or 0 because PlayerPrefs holds only ints, floats and strings. The controls value
    /// picks the steering scheme: RaceWith below uses 0 for hold buttons, 1 for tap, 2 for switch
    /// and 3 for joystick.
    /// </summary>
    static void Race(int players = 1, bool bots = true, int botCount = 8, int controls = 0)
    {
        Play.Reset();
        PlayerPrefs.SetInt("PlayerCount", players);
        PlayerPrefs.SetInt("BotsEnabled", bots ? 1 : 0);
        PlayerPrefs.SetInt("BotCount", botCount);
        PlayerPrefs.SetInt("SelectedControls", controls);
        Play.Race();
    }

    /// <summary>
    /// Play.Car throws NullReferenceException when no car has this ID, because Array.Find then
    /// returns null.
    /// </summary>
    static CarCheckPointChecker Checker(int playerID)
    {
        return Play.Car(playerID).GetComponent<CarCheckPointChecker>();
    }

    // Holds the car still, then puts it on the checkpoint and back in the middle of the track.
    static void Pass(GameObject car, int checkPoint)
    {
        // With movement off and no velocity, the car stays where it is put, so it is only ever
        // moved by the two teleports.
        car.GetComponent<CarMovement>().enabled = false;
        car.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        car.transform.position = Play.Find<CheckPointPath>().GetCheckPoints()[checkPoint].transform.position;
        // One step lets physics see the car inside the checkpoint. Moving it to the origin and
        // stepping again ends that overlap, so a later Pass on the same checkpoint is a fresh
        // entry.
        Host.Frame();
        car.transform.position = Vector3.zero;
        Host.Frame();
    }

    [Fact]
    public void RaceSpawnsTheChosenCarsAndBots()
    {
        Play.Reset();
        PlayerPrefs.SetInt("PlayerCount", 2);
        Play.Load(Scenes.MainMenu);
        // Clicking player 1's car selection button gives that player the "Drifter" car, while
        // player 0 keeps "Racer".
        Play.Click(Play.FindAll<CarSelectionUIButton>().Single(b => b.playerID == 1).GetComponent<Button>());
        Play.StartRace();

        // Two players and six bots make eight cars.
        Assert.Equal(new[] { -6, -5, -4, -3, -2, -1, 0, 1 }, Play.FindAll<CarID>().Select(c => c.playerID).OrderBy(id => id));
        Assert.Equal("Racer", Play.Car(0).GetComponent<CarMovement>().carName);
        Assert.Equal("Drifter", Play.Car(1).GetComponent<CarMovement>().carName);
        Assert.Equal("Bot", Play.Car(-1).GetComponent<CarMovement>().carName);
        Assert.Equal("Bot Truck", Play.Car(-2).GetComponent<CarMovement>().carName);
        Assert.Null(Play.Car(1).GetComponent<CarBotControl>());
        Assert.NotNull(Play.Car(-1).GetComponent<CarBotControl>());
        // Player cars are outlined in their player colour, and bot cars are outlined in white.
        Assert.Equal(ColorManager.Instance.playerColors[1], Play.Car(1).GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, Play.Car(-3).GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().color);
        // Only buttons linked to a player can be clicked. Each player gets two, for left and
        // right, so the IDs are 0, 0, 1, 1.
        PlayerControlButton[] linked = Play.FindAll<PlayerControlButton>().Where(b => b.GetComponent<Button>().interactable).ToArray();
        Assert.Equal(new[] { 0, 0, 1, 1 }, linked.Select(b => b.controlID).OrderBy(id => id));
        Assert.Empty(Play.FindAll<PlayerControlTapButton>());
    }

    [Fact]
    public void CarAcceleratesSteersAndKeepsToItsTopSpeed()
    {
        Race(bots: false);
        GameObject car = Play.Car(0);
        Rigidbody2D body = car.GetComponent<Rigidbody2D>();
        Host.Frames(100);
        // By 100 frames the car has reached its top speed of 2.5. The range allows for the error
        // of frame stepping.
        Assert.InRange(body.velocity.magnitude, 2.5f, 2.6f);
        Assert.Equal(90, body.rotation, 3);

        car.GetComponent<CarMovement>().SetCarDirection(CarMovement.carDirectionEnum.left);
        car.GetComponent<CarMovement>().SetSteeringT(1);
        Host.Frames(20);
        Assert.True(body.rotation > 120);
        // Mathf.Min(x, 0.2f) < 0.2f holds just when x < 0.2. For example, 0.1 passes and 1.0 gives
        // 0.2, which fails. So this asserts that the velocity along the car's local up is under
        // 0.2.
        Assert.True(Mathf.Min(Vector2.Dot(body.velocity, body.GetRelativeVector(Vector2.up)), 0.2f) < 0.2f);
    }

    [Fact]
    public void StuckCarIsPushedBack()
    {
        Race(bots: false);
        GameObject car = Play.Car(0);
        // With no acceleration and no speed, the car should not move forward. After 60 frames it
        // has moved 0.1 down in y and not at all in x.
        car.GetComponent<CarMovement>().acceleration = 0;
        car.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Vector3 start = car.transform.position;
        Host.Frames(60);
        Assert.Equal(start.x, car.transform.position.x, 3);
        Assert.Equal(start.y - 0.1f, car.transform.position.y, 3);
    }

    [Fact]
    public void SpeedBoostAndMultiplierLastTheirTime()
    {
        Race(bots: false);
        GameObject car = Play.Car(0);
        CarMovement movement = car.GetComponent<CarMovement>();
        movement.SetSpeedMultiplier(0.95f);
        Host.Frames(5);
        // 2.5 * 0.95 = 2.375.
        Assert.Equal(2.5f * 0.95f, movement.maxSpeed, 3);

        car.transform.position = Play.Find<SpeedBoostPickup>().transform.position;
        Host.Frames(2);
        // The boost speed is exactly 4, not 4 * 0.95, so it is not scaled by the multiplier.
        Assert.Equal(4f, movement.maxSpeed);
        Host.Frames(140);
        Assert.Equal(4f, movement.maxSpeed);
        Host.Frames(20);
        // The boost still holds at 142 frames and is gone by 162. The speed returns to 2.5, not
        // 2.375.
        Assert.Equal(2.5f, movement.maxSpeed);
    }

    [Fact]
    public void GroundTriggersMoveTheCarBetweenLevels()
    {
        Race(bots: false);
        GameObject car = Play.Car(0);
        // High ground is tried first, then low ground. The ramps sit ten units apart, so the car
        // leaves the first trigger before it enters the second.
        foreach (bool high in new[] { true, false })
        {
            GameObject ramp = new GameObject("Ramp");
            ramp.AddComponent<BoxCollider2D>().isTrigger = true;
            ramp.AddComponent<HighLowGroundTrigger>().playerToHighGround = high;
            ramp.transform.position = new Vector3(high ? 20 : 30, 20, 0);
            car.transform.position = ramp.transform.position;
            Host.Frame();
            // High ground puts the car on layer 9 with no mask interaction. Low ground puts it on
            // layer 8 and hides it under sprite masks.
            Assert.Equal(high ? 9 : 8, car.layer);
            Assert.Equal(high ? SpriteMaskInteraction.None : SpriteMaskInteraction.VisibleOutsideMask, car.GetComponent<SpriteRenderer>().maskInteraction);
        }
    }

    static CarMovement RaceWith(int controls)
    {
        Race(bots: false, controls: controls);
        return Play.Car(0).GetComponent<CarMovement>();
    }

    [Fact]
    public void HoldButtonsSteerWhileHeld()
    {
        CarMovement car = RaceWith(0);
        PlayerControlButton[] buttons = Play.FindAll<PlayerControlButton>().Where(b => b.controlID == 0).ToArray();
        // Each player has exactly one left hold button and one right hold button.
        PlayerControlButton left = buttons.Single(b => b.goLeftOnPointerDown), right = buttons.Single(b => !b.goLeftOnPointerDown);
        left.OnPointerDown(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.left, car.currentDirection);
        left.OnPointerUp(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.straight, car.currentDirection);
        right.OnPointerDown(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.right, car.currentDirection);
        // Sliding the pointer off a button counts as a release.
        right.OnPointerExit(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.straight, car.currentDirection);
    }

    [Fact]
    public void TapButtonTurnsTheOtherWayEachTapAndKeepsTurning()
    {
        CarMovement car = RaceWith(1);
        PlayerControlTapButton tap = Play.FindAll<PlayerControlTapButton>().Single(b => b.controlID == 0);
        tap.OnPointerDown(new PointerEventData());
        tap.OnPointerUp(new PointerEventData());
        // The car keeps turning after the tap is released, and the next press turns it the other
        // way.
        Assert.Equal(CarMovement.carDirectionEnum.left, car.currentDirection);
        tap.OnPointerDown(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.right, car.currentDirection);
    }

    [Fact]
    public void SwitchButtonTurnsTheOtherWayEachPressAndStraightOnRelease()
    {
        CarMovement car = RaceWith(2);
        PlayerControlSwitchButton button = Play.FindAll<PlayerControlSwitchButton>().Single(b => b.controlID == 0);
        // Presses alternate left and right, but a release goes straight, unlike the tap button.
        button.OnPointerDown(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.left, car.currentDirection);
        button.OnPointerUp(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.straight, car.currentDirection);
        button.OnPointerDown(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.right, car.currentDirection);
    }

    [Fact]
    public void JoystickSteersByDragAndGoesHomeOnRelease()
    {
        CarMovement car = RaceWith(3);
        PlayerCarControlJoystick joystick = Play.FindAll<PlayerCarControlJoystick>().Single(j => j.controlID == 0);
        Vector3 home = joystick.transform.position;
        // A drag 160 pixels left of the press point steers left, and a drag 140 pixels right of it
        // steers right.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(960, 540) });
        joystick.OnDrag(new PointerEventData { position = new Vector2(800, 540) });
        Assert.Equal(CarMovement.carDirectionEnum.left, car.currentDirection);
        joystick.OnDrag(new PointerEventData { position = new Vector2(1100, 540) });
        Assert.Equal(CarMovement.carDirectionEnum.right, car.currentDirection);
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(CarMovement.carDirectionEnum.straight, car.currentDirection);
        // Releasing the joystick puts the knob back where it started.
        Assert.Equal(home, joystick.transform.position);
    }

    [Fact]
    public void BotsDriveRoundTheTrack()
    {
        Race();
        // In 600 frames, every bot has reached at least its fifth checkpoint. The check would fail
        // if a bot had wrapped round to index 0.
        Host.Frames(600);
        foreach (CarBotControl bot in Play.FindAll<CarBotControl>())
        {
            Assert.True(bot.GetComponent<CarCheckPointChecker>().nextCheckPointIndex >= 4);
        }
    }

    [Fact]
    public void CheckPointsCountOnlyInOrderAndTheLastLapEndsTheRace()
    {
        Race(bots: false);
        GameObject car = Play.Car(0);
        CarCheckPointChecker checker = car.GetComponent<CarCheckPointChecker>();
        CheckPoint first = Play.Find<CheckPointPath>().GetCheckPoints()[0];
        // Starting at checkpoint 1 is out of order, so it does not count.
        Pass(car, 1);
        Assert.Equal(0, checker.nextCheckPointIndex);

        car.transform.position = first.transform.position;
        Host.Frame();
        // The first checkpoint turns translucent red while the car is on it.
        Assert.Equal(new Color(0.9f, 0.1f, 0.1f, 0.4f), first.GetComponent<SpriteRenderer>().color);
        Pass(car, 0);
        Assert.Equal(1, checker.nextCheckPointIndex);
        for (int i = 1; i < Scenes.CheckPointCount; i++)
        {
            Pass(car, i);
        }
        // The first full lap sets the lap to 2 and wraps the index back to 0. No one has finished
        // yet.
        Assert.Equal(2, checker.currentLap);
        Assert.Equal(0, checker.nextCheckPointIndex);
        Assert.Empty(RankManager.Instance.finalPlaceList);

        // Two more full laps, three in all, finish the race for this car.
        for (int i = 0; i < 2 * Scenes.CheckPointCount; i++)
        {
            Pass(car, i % Scenes.CheckPointCount);
        }
        Assert.Equal(0, Assert.Single(RankManager.Instance.finalPlaceList).carID);
        Assert.Equal(1, RankManager.Instance.GetRankOfCar(0));
        // Two cars get no catch-up speed.
        Assert.Equal(2.5f, car.GetComponent<CarMovement>().maxSpeed);
    }

    [Fact]
    public void RankFollowsFinishLapsCheckPointsAndDistance()
    {
        Race(bots: false);
        CarCheckPointChecker player = Checker(0), bot = Checker(-1);
        Animator popup = player.rankTextMesh.GetComponent<Animator>();
        // With movement off, the ranks come only from the values set below.
        player.GetComponent<CarMovement>().enabled = bot.GetComponent<CarMovement>().enabled = false;
        player.currentLap = 2;
        player.nextCheckPointIndex = 0;
        player.transform.position = Vector3.zero;
        bot.currentLap = 1;
        // Being on a later lap beats being at a later checkpoint: player, lap 2 at checkpoint 0,
        // leads bot, lap 1 at the last checkpoint.
        bot.nextCheckPointIndex = Scenes.CheckPointCount - 1;
        bot.transform.position = new Vector3(5, -2.5f, 0);
        RankManager.Instance.UpdatePlayerRanks();
        Assert.Equal(1, player.checkPointsData.currentRank);

        // Clearing the flag here means the check at 326 sees only what the second update does.
        popup.SetBool("isOpen", false);
        bot.currentLap = 2;
        bot.nextCheckPointIndex = 0;
        // With the same lap and checkpoint, position decides, and the bot at x = 7 ranks ahead.
        bot.transform.position = new Vector3(7, 0, 0);
        RankManager.Instance.UpdatePlayerRanks();
        Assert.Equal(1, bot.checkPointsData.currentRank);
        // Dropping to a lower place does not open the rank popup.
        Assert.False(popup.GetBool("isOpen"));

        // A finisher ranks first even though the bot is further along the track. That rank shows
        // in the popup as "1".
        RankManager.Instance.AddCarToFinalPlaceList(player.checkPointsData);
        RankManager.Instance.UpdatePlayerRanks();
        Assert.Equal(1, player.checkPointsData.currentRank);
        Assert.True(popup.GetBool("isOpen"));
        Assert.Equal("1", player.rankTextMesh.text);
    }

    [Theory]
    [InlineData(1, 0.95f)]
    [InlineData(3, 0.98f)]
    [InlineData(5, 1f)]
    [InlineData(7, 1.02f)]
    [InlineData(10, 1.05f)]
    public void CatchUpSpeedFollowsThePlace(int rank, float multiplier)
    {
        Race(botCount: 10);
        CarCheckPointChecker[] bots = Play.FindAll<CarBotControl>().Select(b => b.GetComponent<CarCheckPointChecker>()).ToArray();
        for (int i = 0; i < bots.Length; i++)
        {
            // The first rank - 1 bots are put ahead on lap 3, and the rest stay on lap 0 behind
            // the player, who has passed checkpoint 0. For example, rank 5 puts four bots ahead
            // and gives a multiplier of 1. The leader is slowed to 0.95, and tenth place is sped
            // up to 1.05.
            bots[i].currentLap = i < rank - 1 ? 3 : 0;
        }
        Pass(Play.Car(0), 0);
        // Pass turned movement off, so it is turned back on to let the speed change apply.
        Play.Car(0).GetComponent<CarMovement>().enabled = true;
        Host.Frames(3);
        Assert.Equal(rank, RankManager.Instance.GetRankOfCar(0));
        Assert.Equal(2.5f * multiplier, Play.Car(0).GetComponent<CarMovement>().maxSpeed, 3);
    }

    [Fact]
    public void CameraFitsTheWidthAndBordersFollowTheScreen()
    {
        Play.Reset();
        // The screen size is set before the race loads, so the camera reads 1000 by 1000.
        Screen.width = 1000;
        Screen.height = 1000;
        Play.Race();
        // A size of 10 shows 20 units across on this square screen. The borders sit half a unit
        // beyond each edge, and the side borders are scaled to 21.
        Assert.Equal(10, Camera.main.orthographicSize, 3);
        BorderController borders = Play.Find<BorderController>();
        Assert.Equal(10.5f, borders.topBorder.transform.position.y, 3);
        Assert.Equal(-10.5f, borders.bottomBorder.transform.position.y, 3);
        Assert.Equal(-10.5f, borders.leftBorder.transform.position.x, 3);
        Assert.Equal(21, borders.rightBorder.transform.localScale.y, 3);
    }

    [Fact]
    public void LevelButtonsAndManagersLoadTheLevel()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        Play.Click(Play.Find<LevelSelectionButton>().GetComponent<Button>());
        // The level button only selects the level, and the play button loads it.
        Assert.Equal(Scenes.Level, (string)LevelSelectionManager.Instance.selectedLevel);
        Play.Click(Scenes.playButton);
        Host.Frame();
        Assert.Equal(Scenes.Level, SceneManager.GetActiveScene().name);

        Play.Load(Scenes.MainMenu, 2);
        // Level index 0 is this level.
        LevelManager.Instance.LoadLevel(0);
        Host.Frame();
        Assert.Equal(Scenes.Level, SceneManager.GetActiveScene().name);
        // Going back to the menu and loading again leaves one LevelManager.
        Assert.Single(Play.FindAll<LevelManager>());
    }

    [Fact]
    public void RandomLevelIsAnyOfTheLevels()
    {
        // The manager is built in a scene of its own with two scene names. Fifty draws are
        // expected to return each of them.
        Play.Scene(() => new GameObject("RandomLevelManager").AddComponent<RandomLevelManager>().availableScenes = new SceneObject[] { "A", "B" });
        Assert.Equal(new[] { "A", "B" }, Enumerable.Range(0, 50).Select(i => (string)RandomLevelManager.Instance.GetRandomScene()).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void EscapeOpensOneMenuInARaceAndItsButtonClosesIt()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        Host.keys.Add(KeyCode.Escape);
        // Escape on the main menu opens no menu.
        Host.Frames(3);
        Assert.Empty(Play.FindAll<DestroyObjectButton>());

        Host.keys.Clear();
        Play.StartRace();
        Host.keys.Add(KeyCode.Escape);
        Host.Frames(3);
        // Holding Escape for three frames opens exactly one menu.
        Assert.Single(Play.FindAll<DestroyObjectButton>()).DestroyObject();
        Host.Frames(2);
        // With Escape still held, a closed menu opens again, still only one.
        Assert.Single(Play.FindAll<DestroyObjectButton>());
        Host.keys.Clear();
        // After Escape is released, closing the menu keeps it closed.
        Play.Find<DestroyObjectButton>().DestroyObject();
        Host.Frame();
        Assert.Empty(Play.FindAll<DestroyObjectButton>());
    }
}
