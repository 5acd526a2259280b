/*
 * Main menu buttons that start a new game, continue from a save, or quit. The static
 * ManagerHelper.isNew flag carries the choice to PlayerController in the scene that loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayNewGame()
    {
        ManagerHelper.isNew = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// LoadPlayer returns null when there is no save file; then the menu stays.
    /// </summary>
    public void PlayLoadGame()
    {
        ManagerHelper.isNew = false;
        PlayerData data = SaveSystem.LoadPlayer();

        if (data == null)
        {
            return;
        }

        // A save flagged as tutorial reopens the scene after the menu; any other save opens build
        // index 2.
        if (data.isTutorial) 
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
