/*
 * Opens a chest once, rolls independent loot chances for the player and the lantern, and gives the
 * level key from whichever chest is opened last. The chest list is gathered in Start, and each
 * chest's Animator IsOpen bool is the shared opened flag that the other chests read.
 */
using UnityEngine;

public class ChestController : MonoBehaviour
{
    private bool hasKey;
    private bool isOpened;

    private Animator animator;

    private GameObject[] chests;
    private PlayerController playerController;
    private ResizeLamp lantern;
    public int expPercent = 20, hpPercent = 20, manaPercent = 20, lampPercent = 20;
    private AudioSource chestAudio;
    public AudioClip chestSound;

    void Start()
    {
        animator = GetComponent<Animator>();
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        lantern = GameObject.Find("Player").GetComponent<ResizeLamp>();
        chestAudio = gameObject.AddComponent<AudioSource>();
        chestAudio.spatialBlend = 1;

        if (chests == null)
        {
            chests = GameObject.FindGameObjectsWithTag("Chest");
        }
    }

    public void Open()
    {
        int count = 0;      

        if (!isOpened)
        {
            // This chest's IsOpen is still false at this point, so a count of 1 means every other
            // tagged chest is already open. With three chests and two already opened, count is 1
            // and this chest gives the key.
            foreach (GameObject chest in chests)
            {
                if (!chest.GetComponent<Animator>().GetBool("IsOpen"))
                {
                    count++;
                }
            }

            if (count == 1)
            {
                hasKey = true;
            }

            isOpened = true;
            chestAudio.PlayOneShot(chestSound);
            animator.SetBool("IsOpen", true);
            GetStaff();

            if (hasKey)
            {
                GetKey();
            }
        }
    }

    //Получение предметов из сундука
    public void GetStaff()
    {
        // Random.Range with ints excludes 100 and returns 1 to 99, so a percent of 20 succeeds on
        // 20 of 99 values. Each reward is rolled separately, so several rewards or none may drop.
        if (Random.Range(1, 100) <= expPercent)
        {
            Debug.Log("Experience gained.");
            playerController.currentExp += 50;
        }

        if (Random.Range(1, 100) <= hpPercent)
        {
            Debug.Log("HP flask gained.");
            playerController.hpFlask ++;
        }

        if (Random.Range(1, 100) <= manaPercent)
        {
            Debug.Log("MP flask gained.");
            playerController.mpFlask ++;
        }

        if (Random.Range(1, 100) <= lampPercent)
        {
            Debug.Log("Lamp refueled.");
            lantern.SetModifierLight(1.56f);
            lantern.SetModifierTime(120);
        }
    }

    //Получение ключа
    public void GetKey()
    {
        Debug.Log("Key gained.");
        playerController.keyFound = true;
    }
}
