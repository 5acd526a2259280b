/*
 * Rewrites a two-line text every frame with the player's health and mana flask counts, each padded
 * to two digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemScore : MonoBehaviour
{
    GameObject player;
    public Text scoreText;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        int HpFlask = player.GetComponent<PlayerController>().hpFlask;
        int MpFlask = player.GetComponent<PlayerController>().mpFlask;

        // Values under 10 get a leading zero: 7 gives "07", while 12 stays "12".
        scoreText.text = HpFlask < 10 ? "0" + HpFlask.ToString() : HpFlask.ToString();
        scoreText.text += "\n";
        scoreText.text += MpFlask < 10 ? "0" + MpFlask.ToString() : MpFlask.ToString();
    }
}
