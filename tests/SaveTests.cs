/*
 * Checks that player stats written by SavePlayer come back when a fresh player runs
 * StartPlayerMode, and that a corrupt save file makes LoadPlayer log a message and return null.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SavedStatsComeBackAndABadSaveLoadsAsNull()
    {
        // A new temporary directory for each run means the test never starts with an earlier save.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var saved = new GameObject("Player").AddComponent<PlayerController>();
        saved.lvl = 3;
        saved.maxHelth = 120;
        saved.currentHealth = 75;
        saved.hpFlask = 4;
        saved.fastAttackDamage = 30;
        saved.SavePlayer();

        // With isNew false, StartPlayerMode is expected to load the save, and isTutorial is
        // expected back as false.
        ManagerHelper.isNew = false;
        var loaded = new GameObject("Player").AddComponent<PlayerController>();
        loaded.StartPlayerMode();
        Assert.Equal((3, 120, 75, 4, 30, false), (loaded.lvl, loaded.maxHelth, loaded.currentHealth, loaded.hpFlask, loaded.fastAttackDamage, loaded.isTutorial));

        // Plain text at the same path SavePlayer writes to, so loading cannot succeed.
        File.WriteAllText(Application.persistentDataPath + "/D&Dsave.bin", "not a save");
        PlayerData data = null;
        Assert.Contains("Save file", Host.Log(() => data = SaveSystem.LoadPlayer()));
        Assert.Null(data);
    }
}
