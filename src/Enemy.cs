/*
 * Holds an enemy's health and combat actions: melee hits through a box overlap, ranged shots
 * through a Shoot component, and damage handling with a chance to block for the boss. Taking
 * damage halts the paired EnemyAI, pushes its flags to the animator and cancels its attack.
 * Reaching zero health disables the AI, the colliders and this component, and gives the player
 * experience.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int maxHelth = 100;
    public int currentHealth;
    public float RangeW = 0.8f;
    public float RangeH = 0.8f;
    public int enemyDamage = 20;

    public float attackRate = 0.1f;
    private float nextAttackTime = 0f;
    public float attackTime = 0.5f;
    public int blockPercent = 30;

    private GameObject player;
    public Transform attackPoint;
    private EnemyAI enemyAI;
    private Animator animator;
    private LayerMask enemyLayers;
    private string hurt = "Hurt";
    private string dead = "isDead";
    private Shoot shootFunc;
    public bool isDead = false;
    private AudioSource skeletonHitAudio;
    public AudioClip skeletonHitSound;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        enemyLayers = LayerMask.GetMask("Entities");
        animator = GetComponent<Animator>();
        currentHealth = maxHelth;
        enemyAI = GetComponent<EnemyAI>();
        if (GetComponent<Shoot>() != null)
        {
            shootFunc = GetComponent<Shoot>();
        }
        skeletonHitAudio = gameObject.AddComponent<AudioSource>();
        skeletonHitAudio.spatialBlend = 1;
    }

    void Update()
    {
        if (!isDead)
        {
            if (enemyAI.IsAttacking)
            {
                if (Time.time >= nextAttackTime)
                {
                    nextAttackTime = Time.time + attackRate;
                }
            }
        }
    }

    //Проверяем были ли задеты обьекты на нашем пути
    public void Attack()
    {
        // RangeW and RangeH are half-extents: with both at 0.8 the box is 1.6 by 1.6, centred on
        // attackPoint, and only colliders on the Entities layer count.
        Collider2D[] enemiesHitByAttack = Physics2D.OverlapBoxAll(attackPoint.position, new Vector2(RangeW * 2f, RangeH * 2f), 0f, enemyLayers);

        foreach (Collider2D hitCollider in enemiesHitByAttack)
        {
            PlayerController player = hitCollider.GetComponent<PlayerController>();
            if (player != null)
            {
                player.TakeDamage(enemyDamage);
                // Returning after the first PlayerController found damages the player at most once
                // per attack.
                return;
            }
        }
    }

    public void AttackArcher()
    {
        // shootFunc is assigned in Start only when a Shoot component exists on this object.
        shootFunc.Spawn();
    }

    public void TakeDamage(int damage)
    {
        enemyAI.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        enemyAI.SetWalking(false);
        enemyAI.AnimatorBoolsChange();
        skeletonHitAudio.PlayOneShot(skeletonHitSound);

        if (IsBoss())
        {
            // The roll is 0 to 100, so with blockPercent 30 a block happens on 31 of 101 values,
            // and only when the boss faces the player; a block costs no health.
            if (Random.Range(0, 101) <= blockPercent && BlockPosition())
            {
                animator.SetTrigger("Block");
            }
            else
            {
                currentHealth -= damage;
                animator.SetTrigger(hurt);
            }
        }
        else
        {
            currentHealth -= damage;
            animator.SetTrigger(hurt);            
        }

        enemyAI.SetWalking(false);
        enemyAI.CancelAttack();
        enemyAI.AnimatorBoolsChange();

        if (currentHealth <= 0)
        {
            Die();
        }
    }

    //Смерть врага
    private void Die()
    {
        if (enemyAI != null)
        {
            // Stops the repeating path requests that EnemyAI.Start schedules before the AI is
            // disabled.
            enemyAI.CancelInvoke("UpdatePath");
            enemyAI.enabled = false;
        }
        Debug.Log("Enemy died");
        animator.SetBool(dead, true);
        isDead = true;
        player.GetComponent<PlayerController>().lvlUpdate();      //Получение очков опыта

        Collider2D[] colls = GetComponents<Collider2D>();

        foreach (Collider2D col in colls)
        {
            if (col != null)
            {
                col.enabled = false;
            }
        }

        // Disabling this component stops its Update calls.
        enabled = false;
    }

    private void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
        {
            return;
        }

        Gizmos.DrawWireCube(attackPoint.position, new Vector3(RangeW * 2f, RangeH * 2f, 0));
    }

    //Вычисляем положение атаки
    private bool BlockPosition()
    {
        // True when the facing given by the sign of localScale points toward the player; a player
        // at exactly the same x counts as being on the left.
        return (CurDirIsRight() && TargetIsOnRight()) || (!CurDirIsRight() && !TargetIsOnRight());
    }

    private bool CurDirIsRight()
    {
        return transform.localScale.x > 0;
    }

    private bool TargetIsOnRight()
    {
        return player.transform.position.x > transform.position.x;
    }

    private bool IsBoss()
    {
        return CompareTag("Boss");
    }
}
