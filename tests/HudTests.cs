/*
 * Checks the scene-1 HUD and menus: bars and texts that follow the player's stats, padded numbers,
 * a notice that clears, pausing with Escape, the death screen and its buttons, and camera shake.
 * Tests set fields or call menu methods directly, then run frames before reading.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

public class HudTests
{
    [Fact]
    public void HudFollowsTheStatsAndNoticesClearAfterTwoSeconds()
    {
        Load(1);
        Player.TakeDamage(30);
        Player.hpFlask = 3;
        Hold(1);
        Assert.Equal(70, Bar("HealthBar"));
        Assert.Equal("70/100\n50/100\n20|40\n10", Text("StatsText"));
        Assert.Equal(("01", "000/200", "03\n01"), (Text("LevelText"), Text("ExpText"), Text("FlaskText")));
        Assert.Equal("+hp flask\n", Text("NoticeText"));
        Hold(1);
        // Colours are compared as Color.ToString text, rounded to two decimals, so small float
        // differences do not fail the test.
        Assert.Equal(Color.Lerp(Color.red, new Color(0, 1, 0, 1), 0.03f).ToString(), Get<Image>("StaminaBar").color.ToString());
        // 100 frames are 2 s, so by now the notice is 2.02 s old and must be gone.
        Hold(100);
        Assert.Equal("", Text("NoticeText"));
    }

    [Fact]
    public void NumbersArePaddedAsTheScriptsFormatThem()
    {
        Load(1);
        Player.lvl = 12;
        Player.currentExp = 7;
        Player.hpFlask = 12;
        Hold(1);
        Assert.Equal(("12", "007/200", "12\n01"), (Text("LevelText"), Text("ExpText"), Text("FlaskText")));
        Player.currentExp = 42;
        Hold(1);
        Assert.Equal("042/200", Text("ExpText"));
        Player.currentExp = 150;
        Get<UnityEngine.Rendering.Universal.Light2D>("Player").pointLightOuterRadius = 0.5f + 125 * 0.022f;
        Hold(50);
        // 02:05 is 125 seconds as minutes and seconds, the same 125 used above to set the light's
        // outer radius.
        Assert.Equal(("150/200", "02:05"), (Text("ExpText"), Text("TimerText")));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Load(1);
        Hold(1, KeyCode.Escape);
        // A timeScale of 0 makes Time.deltaTime 0, and the player must not move while D is held.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel") && Shown("StatsPanel"));
        Assert.False(Shown("HealthBar"));
        Hold(20, KeyCode.D);
        Assert.Equal(0, Position("Player").x);
        // Escape was released during the D frames, so this press goes down again.
        Hold(1, KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Assert.True(Shown("HealthBar"));
    }

    [Fact]
    public void AMenuLeftFromThePauseLoadsRunningAndTheNextEscapePauses()
    {
        Load(1);
        Hold(1, KeyCode.Escape);
        Get<PauseMenu>("PauseMenu").GoToMenu();
        Hold(1);
        Get<MainMenu>("Menu").PlayNewGame();
        Hold(1);
        // No Load runs between the pause and the new game, so the game itself must have restored
        // timeScale and the pause state.
        Assert.Equal(1, Time.timeScale);
        Hold(1, KeyCode.Escape);
        Assert.True(Shown("PausePanel"));
    }

    [Fact]
    public void DeathFadesInTheDieScreenWhoseButtonsRespawnGoToTheMenuAndQuit()
    {
        Load(1);
        Player.TakeDamage(100);
        Hold(2);
        Assert.True(Shown("DieMenu"));
        Assert.False(Shown("HealthBar"));
        var alpha = Get<Image>("DieMenu").color.a;
        Hold(80);
        Assert.True(alpha < 1);
        Assert.Equal(1, Get<Image>("DieMenu").color.a);

        var menu = Get<PauseMenu>("PauseMenu");
        menu.Respawn();
        Hold(1);
        Assert.Equal(1, Scene);
        Player.isTutorial = false;
        Get<PauseMenu>("PauseMenu").Respawn();
        // An empty JSON object is written as the save after Respawn is called but before the frame
        // that changes the scene.
        File.WriteAllText(Application.persistentDataPath + "/D&Dsave.bin", "{}");
        Hold(1);
        Assert.Equal(2, Scene);
        Get<PauseMenu>("PauseMenu").GoToMenu();
        Hold(1);
        Assert.Equal(0, Scene);
        Load(1);
        // Quit only sets a flag, so no frame is needed before the check.
        Get<PauseMenu>("PauseMenu").QuitGame();
        Assert.True(Application.QuitAsked);
    }

    [Fact]
    public void CameraShakeSetsTheNoiseGainUntilItsTimeRunsOut()
    {
        Load(1);
        CameraShake.Instance.Shake(2, 0.5f);
        // Shake lasts 0.5 s: after 20 frames (0.4 s) the gain is still 2, and after 30 frames (0.6
        // s) it is back to 0.
        Hold(20);
        Assert.Equal(2, Get<CinemachineVirtualCamera>("Camera").GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain);
        Hold(10);
        Assert.Equal(0, Get<CinemachineVirtualCamera>("Camera").GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain);
    }
}
