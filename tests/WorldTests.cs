/*
 * Loads scene 1 and drives it with held keys to check chest loot, the key-gated door that saves
 * and changes scene, and the lamp, whose radius shrinks over time and grows with fuel up to a cap
 * of 4.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;
using static Host;

public class WorldTests
{
    /// <summary>
    /// Setting each percent field to 100 lets the test expect exp, both flasks and lamp fuel from a
    /// single opening.
    /// </summary>
    static void Generous(string chest)
    {
        var loot = Get<ChestController>(chest);
        loot.expPercent = loot.hpPercent = loot.manaPercent = loot.lampPercent = 100;
    }

    [Fact]
    public void ChestsOpenOnceWithLootAndTheLastOpenedHoldsTheKey()
    {
        Load(1);
        Generous("ChestWest");
        Hold(80, KeyCode.W);
        // From radius 2, the fuel of 1.56 stays under the cap: 2 + 1.56 = 3.56.
        Get<Light2D>("Player").pointLightOuterRadius = 2;
        Hold(1, KeyCode.E);
        Hold(1);
        Assert.Equal((50, 2, 2, false), (Player.currentExp, Player.hpFlask, Player.mpFlask, Player.keyFound));
        Assert.Equal(3.56f, Get<Light2D>("Player").pointLightOuterRadius, 0.01);
        // A second press on the same chest adds nothing.
        Hold(1, KeyCode.E);
        Assert.Equal((50, 2), (Player.currentExp, Player.hpFlask));

        Hold(75, KeyCode.D);
        // Walking right reaches the last chest; opening it logs the key message.
        Assert.Contains("Key gained.", Log(() => Hold(1, KeyCode.E)));
        Assert.True(Player.keyFound);
    }

    [Fact]
    public void DoorWithTheKeySavesFadesAndLoadsTheNextScene()
    {
        Load(1);
        Player.keyFound = true;
        // Holding S and D together walks the player to the door.
        Hold(115, KeyCode.S, KeyCode.D);
        Assert.True(Shown("DarkMode"));
        Assert.True(File.Exists(Application.persistentDataPath + "/D&Dsave.bin"));
        // The scene changes only after this further wait, once DarkMode has shown and the save
        // exists.
        Hold(80);
        Assert.Equal(2, Scene);
        Assert.False(Player.isTutorial);
    }

    [Fact]
    public void DoorDoesNothingWithoutTheKey()
    {
        Load(1);
        Hold(115, KeyCode.S, KeyCode.D);
        Hold(80);
        Assert.Equal(1, Scene);
        Assert.False(Shown("DarkMode"));
    }

    [Fact]
    public void LampShrinksEachSecondTheTimerShowsWhatIsLeftAndTheEndKills()
    {
        Load(1);
        var lamp = Get<Light2D>("Player");
        Hold(100);
        // Three steps of 0.022 off the full radius of 4 give 3.934.
        Assert.Equal(4 - 3 * 0.022f, lamp.pointLightOuterRadius, 0.001);
        Assert.Equal("02:37", Text("TimerText"));
        // Near the end of the lamp, 60 more holds are expected to open DieMenu.
        lamp.pointLightOuterRadius = 0.51f;
        Hold(60);
        Assert.True(Shown("DieMenu"));
    }

    [Fact]
    public void LampFuelAboveTwoPointFourFourFillsItToFour()
    {
        Load(1);
        var lamp = Get<Light2D>("Player");
        var fuel = Get<ResizeLamp>("Player");
        lamp.pointLightOuterRadius = 2.5f;
        // The cap is 4, so fuel of 1.56 fills to 4 above 2.44: 2.5 + 1.56 = 4.06 becomes 4, while
        // 2.4 + 1.56 = 3.96 stays.
        fuel.SetModifierLight(1.56f);
        Hold(1);
        Assert.Equal(4, lamp.pointLightOuterRadius);
        lamp.pointLightOuterRadius = 2.4f;
        fuel.SetModifierLight(1.56f);
        Hold(1);
        Assert.Equal(3.96f, lamp.pointLightOuterRadius, 0.001);
    }
}
