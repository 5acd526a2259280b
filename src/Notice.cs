/*
 * Shows short pickup and progress messages. It snapshots the player's level, experience, flask
 * counts and key flag at start, then compares them each frame. At most one change is reported per
 * frame, chosen by a fixed priority, and each report appends a line and starts a coroutine that
 * wipes the text two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Notice : MonoBehaviour
{
    GameObject player;
    public Text scoreText;

    int startLvl;
    int startExp;
    int startHpFlask;
    int startMpFlask;
    bool key;
    bool cleaner;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        startLvl = player.GetComponent<PlayerController>().lvl;
        startExp = player.GetComponent<PlayerController>().currentExp;
        startHpFlask = player.GetComponent<PlayerController>().hpFlask;
        startMpFlask = player.GetComponent<PlayerController>().mpFlask;
        key = player.GetComponent<PlayerController>().keyFound;
    }

    void Update()
    {
        Wathing();
    }

    private void Wathing()
    {
        // cleaner records whether any branch matched, so the clearing coroutine starts only on a
        // frame that saw a change.
        cleaner = true;
        // Only the first differing value in this chain is handled. Any other change waits for a
        // later frame, since its snapshot stays stale until then.
        if (startExp != player.GetComponent<PlayerController>().currentExp)
        {
            // A level-up sets experience back to 0 in the same call, so going from 150 to 0 prints
            // nothing here. The next frame then finds lvl changed and prints "new lvl".
            if (player.GetComponent<PlayerController>().currentExp != 0) //when reset
            {
                Printing(0);
            }
            startExp = player.GetComponent<PlayerController>().currentExp;
        }
        else if (startLvl != player.GetComponent<PlayerController>().lvl)
        {
            Printing(1);
            startLvl = player.GetComponent<PlayerController>().lvl;
        }
        else if (startHpFlask != player.GetComponent<PlayerController>().hpFlask)
        {
            // A higher count means a flask was picked up and a lower one means it was drunk; for
            // example, going from 3 to 2 prints "used hp flask".
            if (startHpFlask < player.GetComponent<PlayerController>().hpFlask)
            {
                Printing(2);
            }
            else
            {
                Printing(12);
            }
            startHpFlask = player.GetComponent<PlayerController>().hpFlask;
        }
        else if (startMpFlask != player.GetComponent<PlayerController>().mpFlask)
        {
            if (startMpFlask < player.GetComponent<PlayerController>().mpFlask)
            {
                Printing(3);
            }
            else
            {
                Printing(13);
            }
            startMpFlask = player.GetComponent<PlayerController>().mpFlask;
        }
        else if (key != player.GetComponent<PlayerController>().keyFound)
        {
            Printing(4);
            key = player.GetComponent<PlayerController>().keyFound;
        }
        else
        {
            cleaner = false;
        }

        if(cleaner)
        {
            StartCoroutine(Cleaning());
        }
    }

    private void Printing(int option)
    {
        switch (option)
        {
            case 0:
                scoreText.text += "+50 exp";
                break;
            case 1:
                scoreText.text += "new lvl";
                break;
            case 2:
                scoreText.text += "+hp flask";
                break;
            case 12:
                scoreText.text += "used hp flask";
                break;
            case 3:
                scoreText.text += "+mp flask";
                break;
            case 13:
                scoreText.text += "used mp flask";
                break;
            case 4:
                scoreText.text += "key found";
                break;
            default:
                break;
        }
        scoreText.text += "\n";
    }

    bool Alert()
    {
        return true;
    }

    /// <summary>
    /// Each started coroutine clears the whole text, including lines added after it began, so a
    /// message can vanish in less than two seconds.
    /// </summary>
    IEnumerator Cleaning() // корутина для очистки текста
    {
        yield return new WaitForSeconds(2f); // подождать 2 секунды
        scoreText.text = ""; // очистить текст
    }
}
