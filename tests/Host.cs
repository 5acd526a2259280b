/*
 * Gives the tests a player's view of the game: Load starts a scene, Hold runs frames with a set of
 * keys held, and the readers find objects by name. Load comes first in each test because it also
 * resets static state that an earlier test may have changed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Runs Play's scenes as the player would: load, hold keys for frames, read the game's objects.</summary>
static class Host
{
    public static void Load(int scene, bool isNew = true)
    {
        Scenes.Register();
        // Each load gets a new temporary folder, so a save file written in one test never reaches
        // another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        ManagerHelper.isNew = isNew;
        PauseMenu.GameIsPaused = false;
        Application.QuitAsked = false;
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static void Hold(int frames, params KeyCode[] keys)
    {
        // Every frame gets the same keys, so a held key goes down only on the first frame, and
        // Hold with no keys releases them all.
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(keys);
        }
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static PlayerController Player => Get<PlayerController>("Player");

    public static Enemy Skeleton => Get<Enemy>("Skeleton");

    public static Vector2 Position(string name) => GameObject.Find(name).transform.position;

    public static string Text(string name) => Get<Text>(name).text;

    public static float Bar(string name) => Get<Slider>(name).value;

    public static int Scene => SceneManager.GetActiveScene().buildIndex;

    public static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>What the scripts log while the action runs.</summary>
    public static string Log(Action action)
    {
        var log = new StringWriter();
        var before = Console.Out;
        Console.SetOut(log);
        action();
        Console.SetOut(before);
        return log.ToString();
    }
}
