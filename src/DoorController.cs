/*
 * Opens the level exit when the player touches it while holding the key, then saves the player. It
 * shows darkMode and starts a coroutine that fades an overlay image to opaque and loads the next
 * scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DoorController : MonoBehaviour
{
    public GameObject darkMode;
    public Image image;
    private Animator animator;
    private PlayerController player;
    private AudioSource doorAudio;
    public AudioClip doorSound;

    void Start()
    {
        animator = GetComponent<Animator>();
        player = GameObject.Find("Player").GetComponent<PlayerController>();
        doorAudio = gameObject.AddComponent<AudioSource>();
        doorAudio.spatialBlend = 1;
    }

    public void OnTriggerEnter2D(Collider2D otherObject) 
    {
        if (otherObject.CompareTag("Player") && player.keyFound == true)
        {
            doorAudio.PlayOneShot(doorSound);
            animator.SetTrigger("Open");
            ManagerHelper.isNew = false;
            player.SavePlayer();                //Сохраняем в каждом уровне
            darkMode.SetActive(true);
            StartCoroutine(NextLevel());
        }
    }

    private IEnumerator NextLevel()
    {
        float elapsedTime = 0f;
        float fadeDuration = 1.5f;

        Color startColor = image.color;
        Color targetColor = new Color(startColor.r, startColor.g, startColor.b, 1f);

        // Alpha rises linearly from its starting value over 1.5 seconds; at 0.75 seconds it is
        // halfway to 1.
        while (elapsedTime < fadeDuration)
        {
            image.color = Color.Lerp(startColor, targetColor, elapsedTime / fadeDuration);

            elapsedTime += Time.deltaTime;

            yield return null;
        }

        // The loop stops before the ratio reaches 1, so this line sets full opacity before the
        // scene changes.
        image.color = targetColor;

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
