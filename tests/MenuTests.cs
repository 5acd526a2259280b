/*
 * Checks the scene-0 main menu: new game, load game from the save file, exit, the volume and
 * fullscreen settings, and the sample dropdown. Saves are written as JSON straight into the empty
 * data folder that each Host.Load creates.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using static Host;

public class MenuTests
{
    [Fact]
    public void NewGameLoadsTheTutorialWithAFreshPlayer()
    {
        // isNew is false here, yet a new game must still start with a fresh player.
        Load(0, isNew: false);
        Get<MainMenu>("Menu").PlayNewGame();
        Hold(1);
        Assert.Equal(1, Scene);
        Assert.True(Player.isTutorial);
        Assert.Equal((1, 100, 1), (Player.lvl, Player.currentHealth, Player.hpFlask));
    }

    [Fact]
    public void LoadGameGoesWhereTheSaveSaysWithItsStats()
    {
        Load(0);
        // The keys use the scripts' own spelling, maxHelth included, and isTutorial false sends
        // the load to scene 2.
        File.WriteAllText(Application.persistentDataPath + "/D&Dsave.bin", "{\"isTutorial\":false,\"lvl\":3,\"maxHelth\":120,\"currentHealth\":90,\"hpFlask\":4}");
        Get<MainMenu>("Menu").PlayLoadGame();
        Hold(1);
        Assert.Equal(2, Scene);
        Assert.Equal((3, 120, 90, 4), (Player.lvl, Player.maxHelth, Player.currentHealth, Player.hpFlask));
    }

    [Fact]
    public void LoadGameTakesATutorialSaveToTheTutorialAndWithNoSaveLogsAndStays()
    {
        Load(0);
        // The new data folder holds no save, so the load fails; LogError's "Error: " prefix is
        // what the assert looks for, and the scene stays at 0.
        var log = Log(Get<MainMenu>("Menu").PlayLoadGame);
        Hold(1);
        Assert.Contains("Error: Save file", log);
        Assert.Equal(0, Scene);

        // A tutorial save loads scene 1 with its level kept, and isTutorial then reads false.
        File.WriteAllText(Application.persistentDataPath + "/D&Dsave.bin", "{\"isTutorial\":true,\"lvl\":2}");
        Get<MainMenu>("Menu").PlayLoadGame();
        Hold(1);
        Assert.Equal((1, 2, false), (Scene, Player.lvl, Player.isTutorial));
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Load(0);
        Get<MainMenu>("Menu").ExitGame();
        Assert.True(Application.QuitAsked);
    }

    [Fact]
    public void SettingsSetTheMixerVolumeAndFullscreen()
    {
        Load(0);
        var settings = Get<SettingsMenu>("Menu");
        settings.SetVolume(-20);
        settings.SetFullscreen(false);
        // GetFloat returns false for a parameter the mixer does not expose, so this also checks
        // the name "volume".
        Assert.True(settings.audioMixer.GetFloat("volume", out var volume));
        Assert.Equal(-20, volume);
        Assert.False(Screen.fullScreen);
        settings.SetFullscreen(true);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void DropdownSampleShowsTheValuesOrAsksForASelection()
    {
        Load(0);
        var sample = Get<DropdownSample>("Dropdown");
        sample.OnButtonClick();
        // Without a selection, the message is written into the text itself, not the log.
        Assert.Equal("Error: Please make a selection", Get<TextMeshProUGUI>("DropdownText").text);
        Get<TMP_Dropdown>("DropdownWithoutPlaceholder").value = 1;
        Get<TMP_Dropdown>("DropdownWithPlaceholder").value = 2;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", Get<TextMeshProUGUI>("DropdownText").text);
    }
}
