/*
 * Mirrors the tagged player's PlayerController stats into three UI labels. Every frame it copies
 * the stats into private fields, then formats those fields into the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsScore : MonoBehaviour
{
    private GameObject player;

    public Text scoreText;
    public Text lvlText;
    public Text expText;

    private int hpMax;
    private int hp;
    private int mpMax;
    private int mp;
    private int damageFirst;
    private int damageSecond;
    private int magicDamage;

    private int lvl;
    private int exp;


    // Start is called before the first frame update
    void Start()
    {
        // The player is looked up once here, so a Player-tagged object must exist by Start.
        player = GameObject.FindGameObjectWithTag("Player");   
    }

    // Update is called once per frame
    void Update()
    {
        // The stats are read before any printing, so the labels show this frame's values.
        GetStats();
        PrintStats();
        PrintLvl();
        PrintExp();
    }
    void GetStats()
    {
        hpMax = player.GetComponent<PlayerController>().maxHelth;
        hp = player.GetComponent<PlayerController>().currentHealth;
        mpMax = player.GetComponent<PlayerController>().maxMagic;
        mp = player.GetComponent<PlayerController>().currentMagic;
        damageFirst = player.GetComponent<PlayerController>().fastAttackDamage;
        damageSecond = player.GetComponent<PlayerController>().slowAttackDamage;
        lvl = player.GetComponent<PlayerController>().lvl;
        exp = player.GetComponent<PlayerController>().currentExp;
        magicDamage = player.GetComponent<PlayerController>().fireDamage;
    }

    void PrintStats()
    {
        // Four lines: health, magic, the two attack damages separated by "|", then fire damage.
        scoreText.text = hp.ToString() + "/" + hpMax.ToString() + "\n";
        scoreText.text += mp.ToString() + "/" + mpMax.ToString() + "\n";
        scoreText.text += damageFirst.ToString() + "|" + damageSecond.ToString() + "\n";
        scoreText.text += magicDamage.ToString();

    }

    void PrintLvl()
    {
        // The level is padded to two digits, so a level of 7 shows as "07".
        lvlText.text = lvl < 10 ? "0" + lvl.ToString(): lvl.ToString();
    }

    void PrintExp()
    {
        // The experience is padded to three digits over a fixed 200: 5 shows as "005/200" and 42
        // as "042/200".
        if(exp >= 100)
            expText.text = exp.ToString() + "/200";
        else if(exp >= 10)
            expText.text = "0" + exp.ToString() + "/200";
        else
            expText.text = "00" + exp.ToString() + "/200";
    }
}
