using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static Color Outline(GameObject car)
    {
        return car.GetComponent<CarOutlineHandler>().outlineObject.GetComponent<SpriteRenderer>().color;
    }

    static T ForPlayer<T>(int playerID, Func<T, int> id) where T : UnityEngine.Object
    {
        return Play.FindAll<T>().Single(o => id(o) == playerID);
    }

    [Fact]
    public void PlayerButtonsChangeTheCountAndTheMenuCars()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        PlayerSelection selection = Play.Find<PlayerSelection>();
        Assert.Equal("1 Player", selection.playerTextMesh.text);
        Assert.False(selection.decreaseButton.interactable);

        Play.Click(selection.increaseButton);
        Assert.Equal("2 Players", selection.playerTextMesh.text);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerCount"));
        Assert.True(selection.decreaseButton.interactable);
        Assert.Equal(ColorManager.Instance.playerColors[1], Outline(selection.menuCars[1]));
        Assert.Equal(Color.white, Outline(selection.menuCars[7]));
        Assert.False(selection.menuCars[8].activeSelf);

        for (int i = 0; i < 8; i++)
        {
            Play.Click(selection.increaseButton);
        }
        Assert.Equal("10 Players", selection.playerTextMesh.text);
        Assert.False(selection.increaseButton.interactable);
        Assert.Equal(ColorManager.Instance.playerColors[9], Outline(selection.menuCars[9]));
    }

    [Fact]
    public void StoredPlayerCountIsClampedAndTheButtonsStopAtTheEnds()
    {
        Play.Reset();
        PlayerPrefs.SetInt("PlayerCount", 12);
        Play.Load(Scenes.MainMenu);
        PlayerSelection selection = Play.Find<PlayerSelection>();
        Assert.Equal("10 Players", selection.playerTextMesh.text);
        Assert.False(selection.increaseButton.interactable);

        for (int i = 0; i < 9; i++)
        {
            Play.Click(selection.decreaseButton);
        }
        Assert.Equal(1, PlayerCountManager.Instance.playerCount);
        Assert.False(selection.decreaseButton.interactable);
        Assert.True(selection.increaseButton.interactable);
    }

    [Fact]
    public void BotToggleAndSliderSetTheBotCars()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        BotSelection bots = Play.Find<BotSelection>();
        GameObject[] menuCars = Play.Find<PlayerSelection>().menuCars;

        bots.myToggle.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt("BotsEnabled", 1));
        Assert.False(bots.mySlider.interactable);
        // A lone player still races against one bot.
        Assert.True(menuCars[1].activeSelf);
        Assert.Equal(Color.white, Outline(menuCars[1]));
        Assert.False(menuCars[2].activeSelf);

        bots.myToggle.isOn = true;
        bots.mySlider.value = 4;
        Assert.Equal(4, PlayerPrefs.GetInt("BotCount"));
        Assert.Equal("Min. number of cars: 4", bots.infoTextMesh.text);
        Assert.True(menuCars[3].activeSelf);
        Assert.False(menuCars[4].activeSelf);
    }

    [Fact]
    public void SavedBotSettingsAreRestored()
    {
        Play.Reset();
        PlayerPrefs.SetInt("BotsEnabled", 0);
        PlayerPrefs.SetInt("BotCount", 5);
        PlayerPrefs.SetInt("PlayerCount", 3);
        Play.Load(Scenes.MainMenu);
        BotSelection bots = Play.Find<BotSelection>();
        Assert.False(bots.myToggle.isOn);
        Assert.False(bots.mySlider.interactable);
        Assert.Equal(5, bots.mySlider.value);
        Assert.Equal(3, Play.Find<PlayerSelection>().menuCars.Count(car => car.activeSelf));
    }

    [Theory]
    [InlineData(2, 1, 6, 6)]
    [InlineData(3, 0, 8, 3)]
    [InlineData(1, 0, 8, 2)]
    public void TotalCarsAreTheMenuCarsShown(int players, int botsEnabled, int botCount, int total)
    {
        Play.Reset();
        PlayerPrefs.SetInt("PlayerCount", players);
        PlayerPrefs.SetInt("BotsEnabled", botsEnabled);
        PlayerPrefs.SetInt("BotCount", botCount);
        Play.Load(Scenes.MainMenu);
        Assert.Equal(total, PlayerCountManager.Instance.GetTotalPlayerCount());
        Assert.Equal(total, Play.Find<PlayerSelection>().menuCars.Count(car => car.activeSelf));
    }

    [Fact]
    public void PickButtonCyclesAndSavesThePlayersCar()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        Button pick = ForPlayer<CarSelectionUIButton>(0, b => b.playerID).GetComponent<Button>();
        CarSelectionUIDisplay display = ForPlayer<CarSelectionUIDisplay>(0, d => d.playerID);

        Play.Click(pick);
        CarMovement drifter = CarSelectionManager.Instance.GetMovementOfPrefab(1);
        Assert.Equal("Drifter", display.carTextMesh.text);
        Assert.Equal(drifter.GetSpeedT(), display.speedSlider.value);
        Assert.Equal(drifter.GetSteeringT(), display.handlingSlider.value);
        Assert.Equal(drifter.GetDriftT(), display.driftSlider.value);
        Assert.Equal(drifter.GetWeightT(), display.weightSlider.value);
        Play.Click(pick);
        Play.Click(pick);
        Assert.Equal("Racer", display.carTextMesh.text);
        Play.Click(pick);

        Host.Reset(true);
        Scenes.Register();
        Play.Load(Scenes.MainMenu);
        Assert.Equal(1, CarSelectionManager.Instance.playerSelectedCars[0]);
        Assert.Equal("Drifter", ForPlayer<CarSelectionUIDisplay>(0, d => d.playerID).carTextMesh.text);
    }

    [Theory]
    [InlineData("not json")]
    [InlineData("{}")]
    public void UnreadableCarFileGivesTenSlotsOnTheFirstCar(string saved)
    {
        Play.Reset();
        File.WriteAllText(Application.persistentDataPath + "/carInfo.dat", saved);
        Play.Load(Scenes.MainMenu);
        Assert.Equal(new int[10], CarSelectionManager.Instance.playerSelectedCars);
    }

    [Fact]
    public void CustomizedColourIsAppliedSavedAndRedrawn()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        PlayerCustomizationScript customization = Play.Find<PlayerCustomizationScript>();
        Color green = new Color(0, 1, 0);
        customization.colorPicker.CurrentColor = green;
        customization.ChangePlayerColor();
        Assert.Equal(green, customization.myBodyImages[0].color);
        Assert.NotEqual(green, ColorManager.Instance.GetPlayerColor(0));

        customization.ApplyChanges();
        Assert.Equal(green, ColorManager.Instance.GetPlayerColor(0));
        Assert.Equal(green, Outline(Play.Find<PlayerSelection>().menuCars[0]));
        Assert.Equal(green, ForPlayer<CarSelectionUIDisplay>(0, d => d.playerID).carOutlineImage.color);
        Assert.Equal(new Color(0, 1, 0, 0.7f), ForPlayer<CarSelectionUIButton>(0, b => b.playerID).GetComponent<Image>().color);

        Host.Reset(true);
        Scenes.Register();
        Play.Load(Scenes.MainMenu);
        Assert.Equal(green, ColorManager.Instance.GetPlayerColor(0));
    }

    [Fact]
    public void DiscardAndResetUndoTheEdits()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        PlayerCustomizationScript customization = Play.Find<PlayerCustomizationScript>();
        Color original = ColorManager.Instance.GetPlayerColor(0);
        Color green = new Color(0, 1, 0);
        customization.colorPicker.CurrentColor = green;
        customization.ChangePlayerColor();
        customization.ApplyChanges();

        customization.colorPicker.CurrentColor = Color.blue;
        customization.ChangePlayerColor();
        customization.DiscardAllChanges();
        Assert.Equal(green, ColorManager.Instance.GetCustomizeColor(0));

        customization.ResetChanges();
        Assert.Equal(original, ColorManager.Instance.GetCustomizeColor(0));
        Assert.Equal(original, customization.colorPicker.CurrentColor);
        Assert.Equal(green, ColorManager.Instance.GetPlayerColor(0));
    }

    [Fact]
    public void PlayerImagesAreTintedInThePlayersColours()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        GameObject[] players = Play.Find<ApplyColorsToPlayerSelection>().players;
        for (int i = 0; i < players.Length; i++)
        {
            Assert.Equal(ColorManager.Instance.playerColors[i], players[i].GetComponent<Image>().color);
        }
        Assert.Equal(ColorManager.Instance.playerColors[0], Play.Find<PlayerImageColor>().GetComponent<Image>().color);
    }

    [Fact]
    public void ControlToggleSavesTheSchemeThatTheRaceShows()
    {
        Play.Reset();
        Play.Load(Scenes.MainMenu);
        Toggle[] toggles = Play.Find<ControlSettingsMenu>().myToggles;
        Assert.True(toggles[0].isOn);

        toggles[3].isOn = true;
        Assert.False(toggles[0].isOn);
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedControls"));
        Assert.Equal(ControlSettingsManager.ControlSettingsEnum.joystick, ControlSettingsManager.Instance.selectedControlSettings);

        Play.Click(Play.Find<LevelSelectionButton>().GetComponent<Button>());
        Play.Click(Scenes.playButton);
        Host.Frames(2);
        ControlSettingsSelector shown = Assert.Single(Play.FindAll<ControlSettingsSelector>());
        Assert.Equal(ControlSettingsManager.ControlSettingsEnum.joystick, shown.myControlType);
    }

    [Fact]
    public void StoredSchemeOutsideTheFourLeavesTheSelection()
    {
        Play.Reset();
        PlayerPrefs.SetInt("SelectedControls", 2);
        Play.Load(Scenes.MainMenu);
        ControlSettingsManager.Instance.SetControlSettings(7);
        Assert.Equal(ControlSettingsManager.ControlSettingsEnum.switchLeftRightButton, ControlSettingsManager.Instance.selectedControlSettings);
        Assert.Equal(2, ControlSettingsManager.Instance.GetSelectedIndex());
    }

    [Fact]
    public void SoundSliderRestoresClampsAndSavesTheLevel()
    {
        Play.Reset();
        PlayerPrefs.SetFloat("SoundVolume", -30);
        Play.Load(Scenes.MainMenu);
        SoundOnOffMixerSlider sound = Play.Find<SoundOnOffMixerSlider>();
        Assert.Equal(-30, sound.mySlider.value);
        Assert.True(sound.myMixer.GetFloat("SoundVolume", out float level));
        Assert.Equal(-30, level);

        sound.mySlider.value = 50;
        sound.myMixer.GetFloat("SoundVolume", out level);
        Assert.Equal(20, level);
        Assert.Equal(20, PlayerPrefs.GetFloat("SoundVolume"));
    }

    [Fact]
    public void SmallUIScriptsShowHideAndAnimate()
    {
        GameObject info = null, target = null, early = null, late = null, shown = null, manyPlayers = null, fewPlayers = null;
        Play.Scene(() =>
        {
            new GameObject("PlayerCountManager").AddComponent<PlayerCountManager>().playerCount = 3;
            info = new GameObject("Info");
            info.SetActive(false);
            new GameObject("OneTimeInfo").AddComponent<OneTimeInfo>().canvasToActivate = info;
            target = new GameObject("Target");
            new GameObject("Close").AddComponent<DestroyObjectButton>().objectToDestroy = target;
            new GameObject("Menu").AddComponent<Animator>().gameObject.AddComponent<ButtonAnimationControl>();
            early = new GameObject("Early");
            late = new GameObject("Late");
            WaitAndDisableObjects disable = new GameObject("Disable").AddComponent<WaitAndDisableObjects>();
            disable.objectsToDisable = new[]
            {
                new WaitAndDisableObjects.ObjectsAndTime { o = early, t = 0.1f },
                new WaitAndDisableObjects.ObjectsAndTime { o = late, t = 0.5f }
            };
            shown = new GameObject("Shown");
            shown.SetActive(false);
            WaitAndEnableObject enable = new GameObject("Enable").AddComponent<WaitAndEnableObject>();
            enable.objectsToEnable = new[] { shown };
            enable.waitingTime = 0.3f;
            enable.useRealtime = true;
            manyPlayers = new GameObject("ManyPlayers");
            manyPlayers.AddComponent<DisableOnPlayerCount>();
            fewPlayers = new GameObject("FewPlayers");
            DisableOnPlayerCount few = fewPlayers.AddComponent<DisableOnPlayerCount>();
            few.disableOnLowerCount = true;
            few.disableOnGreaterCount = false;
        });
        Assert.True(info.activeSelf);
        Assert.False(manyPlayers.activeSelf);
        Assert.True(fewPlayers.activeSelf);

        ButtonAnimationControl animation = Play.Find<ButtonAnimationControl>();
        animation.SetAnimatorIsOpen(true);
        Assert.True(animation.GetComponent<Animator>().GetBool("isOpen"));
        Play.Find<DestroyObjectButton>().DestroyObject();
        Time.timeScale = 0;
        Host.Frames(20);
        Assert.True(target == null);
        Assert.True(shown.activeSelf);
        Assert.True(early.activeSelf);

        Time.timeScale = 1;
        Host.Frames(10);
        Assert.False(early.activeSelf);
        Assert.True(late.activeSelf);
        Host.Frames(20);
        Assert.False(late.activeSelf);

        Play.Load("Test", 2);
        Assert.False(info.activeSelf);
    }
}
