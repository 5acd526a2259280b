/*
 * Shows the player lamp's remaining time as a minutes:seconds label, refreshed once a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    ResizeLamp lamp;
    float timer;

    private void Awake()
    {
        lamp = GameObject.Find("Player").GetComponent<ResizeLamp>();
        timer = Mathf.Max(lamp.timeLeft, 0);
    }

    void Start()
    {
        // The first refresh runs immediately and then repeats every second.
        InvokeRepeating("UpdateTimer", 0f, 1f);
    }

    void UpdateTimer()
    {
        timer = Mathf.Max(lamp.timeLeft, 0);

        // The time is clamped at zero, so 125 seconds shows as "02:05".
        string minutes = Mathf.Floor(timer / 60).ToString("00");
        string seconds = Mathf.Floor(timer % 60).ToString("00");

        timerText.text = minutes + ":" + seconds;
    }
}
