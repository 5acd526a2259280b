/*
 * Game-level menus. Escape toggles a pause screen that freezes time and hides the HUD. Each frame
 * the script also watches the player's isDead flag and, on the final level, the boss's
 * Enemy.isDead, and shows the death or finish screen with a fade-in overlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    GameObject boss;

    public bool isFinal;
    public GameObject dieMenu;
    public GameObject finishMenu;

    public Image dieImage;
    public Image endImage;
    public PlayerController player;

    public GameObject pauseMenuUI;
    public GameObject statsMenu;

    public GameObject[] menuHUD;

    private void Start()
    {
        if (isFinal)
        {
            // The boss is looked up only on a level marked isFinal; elsewhere boss stays null and
            // the end check in Update is skipped.
            boss = GameObject.FindGameObjectWithTag("Boss");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }

        // isDead is raised by PlayerController.Die, or by ResizeLamp when the light shrinks too
        // far.
        if(player.isDead)
        {
            DieMenu();
        }

        if (boss != null && boss.GetComponent<Enemy>().isDead)
        {
            End();
        }
    }

    public void Resume()
    {
        HUDmenu(true);
        pauseMenuUI.SetActive(false);
        statsMenu.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void Pause()
    {
        HUDmenu(false);
        pauseMenuUI.SetActive(true);
        statsMenu.SetActive(true);
        // A time scale of 0 stops physics steps and makes Time.deltaTime zero, so FixedUpdate
        // recovery and the timers in other components halt until Resume sets it back to 1.
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    void HUDmenu(bool isTurnOn)
    {
        foreach (GameObject m in menuHUD)
        {
            m.SetActive(isTurnOn);
        }
    }

    void End()
    {
        HUDmenu(false);
        finishMenu.SetActive(true);

        StartCoroutine(Darkening(endImage));
    }

    //DieMenu
    public void DieMenu()
    {
        HUDmenu(false);
        dieMenu.SetActive(true);
        player.isDead = false; //for one called

        StartCoroutine(Darkening(dieImage));
    }

    /// <summary>
    /// Fades the image's alpha from its current value to 1 over 1.5 seconds; halfway through (0.75
    /// s), a start alpha of 0 gives 0.5. The last line sets the exact target because the loop can
    /// stop just short of it.
    /// </summary>
    IEnumerator Darkening(Image image)
    {
        float elapsedTime = 0f; // термин "Прошедшее время"
        float fadeDuration = 1.5f; // длительность изменения цвета

        // получаем текущий цвет спрайта
        Color startColor = image.color;

        // устанавливаем новый цвет с альфа-каналом = 1
        Color targetColor = new Color(startColor.r, startColor.g, startColor.b, 1f);

        while (elapsedTime < fadeDuration)
        {
            image.color = Color.Lerp(startColor, targetColor, elapsedTime / fadeDuration);
            elapsedTime += Time.deltaTime;

            yield return null;
        }

        image.color = targetColor;
    }

    public void GoToMenu()
    {
        SceneManager.LoadScene(0);
        // Resets the time scale and the pause flag so a scene left from the pause menu does not load
        // frozen, nor take its first Escape as a resume.
        Time.timeScale = 1f; //avoid didn't stop time before load menu
        GameIsPaused = false;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Respawn()
    {
        // Reloads the tutorial scene (index 1) or the main level (index 2), depending on the
        // player's tutorial flag.
        if (player.isTutorial)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }
}
