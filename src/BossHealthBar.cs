/*
 * Mirrors the health of the object tagged Boss onto a HealthBar: the maximum is set once at start
 * and the current value every frame.
 */
using UnityEngine;

public class BossHealthBar : MonoBehaviour
{
    private GameObject boss;
    private int maxHP;
    private int currentHP;
    public HealthBar healthBar;

    void Start()
    {
        boss = GameObject.FindGameObjectWithTag("Boss");
        healthBar.SetMaxHealth(boss.GetComponent<Enemy>().maxHelth);
    }

    void Update()
    {
        healthBar.SetHealth(boss.GetComponent<Enemy>().currentHealth);
    }
}
