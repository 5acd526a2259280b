/*
 * Player character that reads keyboard and mouse input for walking, rolling, fireballs, melee
 * attacks and flask use. It keeps health, magic, stamina, cooldown, experience and inventory in
 * public fields that the HUD bars, Notice, ItemScore, PauseMenu and the save system read. Input is
 * handled only while the animator is in Idle or Run, and roll, fireball and attack take precedence
 * over walking in that order. Animation events deliver melee damage and switch the rolling and
 * hurt flags.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class PlayerController : MonoBehaviour
{
    public float speed = 2f;
    public float speedBuff = 1f;
    public bool isNewGame;
    public bool isTutorial;


    //PROGRESS
    public int lvl = 1;
    public int currentExp = 0;
    public int maxExp = 200;
    public int maxHelth = 100;
    public int currentHealth = 100;
    public int maxMagic = 100;
    public int currentMagic = 50;
    public int maxStamina = 100;
    public int cooldownMagic = 100;
    public bool isDead = false;
    //PROGRESS

    //INVENTORY
    public int hpFlask;
    public int mpFlask;
    //INVENTORY

    //AFK
    public int currentStamina;
    /// <summary>
    /// currentDelayMagic counts up toward cooldownMagic; a fireball needs it at exactly 100 and
    /// sets it back to 0.
    /// </summary>
    public int currentDelayMagic;

    //KEYS
    public bool keyFound = false;

    //UPGRADE
    public int fireDamage;
    //UPGRADE

    //MOVEMENT
    private float scaleX = 1.5f;
    private float scaleY = 1.5f;
    private float nextAttackTime = 0f;
    public int fastAttackDamage = 20;
    public int slowAttackDamage = 40;
    public float attackRate = 2f;
    /// <summary>
    /// godTime counts down from godTimeout after each hit; while godMode is on, further damage is
    /// ignored.
    /// </summary>
    private float godTime = 0f;
    private float godTimeout = 0.5f;
    public float nextRollTime = 0f;
    /// <summary>
    /// Half-width and half-height of the melee hit box; they are doubled into a 0.7 by 0.6 box
    /// centred on attackPoint.
    /// </summary>
    private readonly float RangeW = 0.35f;
    private readonly float RangeH = 0.3f;
    private bool godMode;
    private bool isHitting;
    private bool isRolling;
    private Animator animator;
    //MOVEMENT

    //UI
    public HealthBar healthBar;
    public MagicBar magicBar;
    public StaminaBar staminaBar;
    public CooldownBar cooldownBar;

    //ATTACK
    public Transform attackPoint;
    private LayerMask enemyLayers;

    //MOVEMENT
    private Vector2 dir;
    private float moveX;
    private float moveY;
    private Rigidbody2D rb;
    private Shoot shootFunc;

    //AUDIO
    AudioSource footAudio;
    AudioSource rollAudio;
    AudioSource fastAttackAudio;
    AudioSource heavyAttackAudio;
    AudioSource fireballAudio;
    AudioSource flaskDrinkAudio;
    AudioSource takeDamageAudio;

    public AudioClip rollSound;
    public AudioClip footSound;
    public AudioClip fastAttackSound;
    public AudioClip heavyAttackSound;
    public AudioClip fireballSound;
    public AudioClip flaskDrinkSound;
    public AudioClip takeDamageSound;
    //END

    private void Start()
    {
        // Runs first so that loaded stats are in place before the bars below take their maximum
        // and current values.
        StartPlayerMode();
        enemyLayers = LayerMask.GetMask("Entities");
        animator = GetComponent<Animator>();

        rb = GetComponent<Rigidbody2D>();

        HpMpBarUpdate();

        staminaBar.SetMaxStamina(maxStamina);

        currentDelayMagic = cooldownMagic;
        cooldownBar.SetMaxCooldown(cooldownMagic);

        shootFunc = GetComponent<Shoot>();
        // fireDamage is a copy of the projectile's damage taken from Shoot and is refreshed on
        // level-up.
        fireDamage = shootFunc.ShowDamage();

        AudioSetup();
    }

    private void AudioSetup()
    {
        // Each sound gets its own AudioSource on this object, so stopping one (as TakeDamage does
        // with the attack sounds) leaves the others playing; a spatialBlend of 1 makes them fully
        // 3D.
        footAudio = gameObject.AddComponent<AudioSource>();
        footAudio.loop = true;
        footAudio.clip = footSound;
        footAudio.spatialBlend = 1.0f;

        rollAudio = gameObject.AddComponent<AudioSource>();
        rollAudio.spatialBlend = 1.0f;

        fastAttackAudio = gameObject.AddComponent<AudioSource>();
        fastAttackAudio.spatialBlend = 1.0f;

        heavyAttackAudio = gameObject.AddComponent<AudioSource>();
        heavyAttackAudio.spatialBlend = 1.0f;

        fireballAudio = gameObject.AddComponent<AudioSource>();
        fireballAudio.spatialBlend = 1.0f;

        flaskDrinkAudio = gameObject.AddComponent<AudioSource>();
        flaskDrinkAudio.spatialBlend = 1.0f;

        takeDamageAudio = gameObject.AddComponent<AudioSource>();
        takeDamageAudio.spatialBlend = 1.0f;
    }

    private void HpMpBarUpdate()
    {
        healthBar.SetMaxHealth(maxHelth);
        healthBar.SetHealth(currentHealth);
        magicBar.SetMaxMagic(maxMagic);
        magicBar.SetMagic(currentMagic);
    }

    private void Update()
    {
        if (godMode)
        {
            godTime -= Time.deltaTime;

            if (godTime <= 0f)
            {
                godMode = false;
            }
        }

        // In any other state (roll, attack, hurt, death) input is skipped. A roll therefore keeps
        // the velocity it was given until the animation returns to Idle or Run.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") ||
            animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            MoveInput();
        }
    }

    private void FixedUpdate()
    {
        Recovery();
    }

    private void Recovery()
    {
        // Runs once per fixed step: the cooldown rises by 2 and stamina by 1, so from empty the
        // cooldown needs 50 steps and stamina needs 100 steps at the defaults.
        if(currentDelayMagic < cooldownMagic)
        {
            currentDelayMagic += 2;
            cooldownBar.SetCooldown(currentDelayMagic);
        }

        if (currentStamina < maxStamina)
        {
            currentStamina++;
            staminaBar.SetStamina(currentStamina);
        }
    }

    private void MoveInput()
    {
        // The || chain short-circuits. A hurt player does nothing, and the first action that fires
        // (roll, then fireball, then attack) ends the frame before walking or flask input is read.
        if (isHitting ||
            RollUpdate() ||
            FireBallUpdate() ||
            AttackUpdate())
        {
            return;
        }

        MovementUpdate();
        ScaleUpdate();
        HpUpdate();
        ManaUpdate();

        dir.Set(moveX, moveY);
        dir.Normalize(); //Т.к. по диагонали в полтора раза быстрее

        animator.SetBool("isMoving", dir.magnitude > 0);
        rb.velocity = dir * speed; //Применение всей логики
    }

    private void Attack(int damage)
    {
        if (attackPoint == null)
        {
            return;
        }

        // Only colliders on the Entities layer are considered. The break gives damage to the first
        // one that has an Enemy component, so one swing hurts at most one enemy.
        Collider2D[] hitEnemies = Physics2D.OverlapBoxAll(attackPoint.position, new Vector2(RangeW * 2, RangeH * 2), 0f, enemyLayers);
        foreach (Collider2D enemy in hitEnemies)
        {
            var enemyComponent = enemy.GetComponent<Enemy>();

            if (enemyComponent != null)
            {
                enemyComponent.TakeDamage(damage);
                break;
            }
        }
    }

    public void TakeDamage(int damage)
    {
        // Damage is ignored while rolling, while a hurt animation is already under way, and for
        // godTimeout (0.5 s) after the last hit; isHitting stays set until HitEvent clears it.
        if (!isRolling && !isHitting && !godMode)
        {
            isHitting = true;
            godMode = true;
            godTime = godTimeout;

            //audio
            fastAttackAudio.Stop();
            heavyAttackAudio.Stop();
            takeDamageAudio.PlayOneShot(takeDamageSound);

            rb.velocity = Vector2.zero;
            currentHealth -= damage;
            healthBar.SetHealth(currentHealth);

            animator.SetTrigger("Hurt");

            if (currentHealth <= 0)
            {
                Die();
            }
        }
    }

    private void Die()
    {
        Debug.Log("Player died");

        animator.SetBool("isDead", true);

        // Disabling every collider stops arrows and other triggers from hitting the body, and
        // disabling this component stops its Update and FixedUpdate.
        foreach (var collider in GetComponents<Collider2D>())
        {
            if (collider != null)
            {
                collider.enabled = false;
            }
        }

        isDead = true;
        this.enabled = false;
    }

    private bool CurDirIsRight()
    {
        return transform.localScale.x > 0;
    }

    private bool AttackUpdate()
    {
        // attackRate is attacks per second, so at 2 the next attack is allowed 0.5 s later.
        if (Time.time >= nextAttackTime)
        {
            bool leftMousePressed = Input.GetMouseButtonDown(0);
            bool rightMousePressed = Input.GetMouseButtonDown(1);
            if (leftMousePressed || rightMousePressed)
            {
                rb.velocity = Vector2.zero;

                //audio
                if (leftMousePressed)
                {
                    fastAttackAudio.PlayOneShot(fastAttackSound);
                    animator.Play("FastAttack");
                }
                else
                {
                    heavyAttackAudio.PlayOneShot(heavyAttackSound);
                    animator.Play("SlowAttack");
                }
                nextAttackTime = Time.time + 1f / attackRate;

                return true;
            }
        }

        return false;
    }

    private bool RollUpdate()
    {
        // A roll needs stamina at exactly 100 and at least 1 s since the last roll, so with a
        // maxStamina of 100 it costs the whole bar.
        if (currentStamina == 100 && Time.time >= nextRollTime && Input.GetKey(KeyCode.Space))
        {
            animator.Play("Roll");

            //audio
            if (footAudio.isPlaying)
            {
                footAudio.Stop();
            }
            rollAudio.PlayOneShot(rollSound);

            // The roll pushes along the facing direction at speed times speedBuff, whatever
            // movement keys are held.
            rb.velocity = (Vector2.right * speed) * speedBuff;
            if (!CurDirIsRight())
            {
                rb.velocity *= -1;
            }


            currentStamina -= 100;
            staminaBar.SetStamina(currentStamina);
            nextRollTime = Time.time + 1.0f;
            return true;
        }

        return false;
    }

    private bool FireBallUpdate()
    {
        // The key is checked with GetKey, so holding F fires again as soon as magic (20 per shot)
        // and a full cooldown allow it.
        if (currentMagic >= 20 && currentDelayMagic == 100 && Input.GetKey(KeyCode.F))
        {
            shootFunc.Spawn();

            //Audio
            fireballAudio.PlayOneShot(fireballSound);

            currentMagic -= 20;
            magicBar.SetMagic(currentMagic);

            currentDelayMagic = 0;
            cooldownBar.SetCooldown(currentDelayMagic);

            return true;
        }

        return false;
    }

    private void MovementUpdate()
    {
        // Opposing keys cancel out: W and S together leave moveY at 0.
        moveX = moveY = 0f;
        if (Input.GetKey(KeyCode.W))
        {
            moveY += 1f; //"+=", т.к. могут быть нажаты 2 кнопки (по диагонали)
        }
        if (Input.GetKey(KeyCode.S))
        {
            moveY -= 1f; //Ось Y направлена вверх
        }
        if (Input.GetKey(KeyCode.A))
        {
            moveX -= 1f; //Ось X направлена вправо
        }
        if (Input.GetKey(KeyCode.D))
        {
            moveX += 1f;
        }

        //Check run to footStep sound turn on/off
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            if (!footAudio.isPlaying)
            {
                footAudio.Play();
            }
        }
        else
        {
            footAudio.Stop();
        }
    }

    private void ScaleUpdate()
    {
        // With no horizontal input the scale is left alone, so the player keeps facing the last
        // direction; CurDirIsRight, Shoot and FireBall all read the sign of scale x.
        if (moveX > 0)
        {
            transform.localScale = new Vector3(scaleX, scaleY, 1);
        }
        else if (moveX < 0)
        {
            transform.localScale = new Vector3(-scaleX, scaleY, 1);
        }
    }

    //For seeing attack radius at System scene
    private void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
        {
            return;
        }

        Gizmos.DrawWireCube(attackPoint.position, new Vector2(RangeW * 2, RangeH * 2));
    }

    //Event for animator
    private void FastAttackEvent()
    {
        Attack(fastAttackDamage);
    }

    private void SlowAttackEvent()
    {
        Attack(slowAttackDamage);
    }

    /// <summary>
    /// Set from animation events: 1 turns rolling on and any other value turns it off. While it is
    /// on, TakeDamage and Arrow skip the player.
    /// </summary>
    private void RollEvent(int newValue)
    {
        if (newValue == 1)
        {
            isRolling = true;
        }
        else
        {
            isRolling = false;
        }
    }

    //Hurt Animation
    private void HitEvent(int newValue)
    {
        if (newValue == 1)
        {
            isHitting = true;
        }
        else
        {
            isHitting = false;
        }
    }

    private void HpUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Q) && hpFlask != 0)
        {
            hpFlask--;

            //Audio
            flaskDrinkAudio.PlayOneShot(flaskDrinkSound);

            // Heals 50, capped at maxHelth: 40 of 100 becomes 90, while 80 is above 50 and goes
            // straight to 100.
            if (currentHealth <= (maxHelth - 50))
            {
                currentHealth += 50;
            }
            else
            {
                currentHealth = maxHelth;
            }
            healthBar.SetHealth(currentHealth);
        }
    }

    private void ManaUpdate()
    {
        if (Input.GetKeyDown(KeyCode.X) && mpFlask != 0)
        {
            mpFlask--;

            //Audio
            flaskDrinkAudio.PlayOneShot(flaskDrinkSound);

            if (currentMagic <= (maxMagic - 50))
            {
                currentMagic += 50;
            }
            else
            {
                currentMagic = maxMagic;
            }

            magicBar.SetMagic(currentMagic);
        }
    }

    //EXP
    public void lvlUpdate()
    {
        // Each call adds 50, so with a maxExp of 200 the fourth call levels up. Leftover
        // experience is dropped, because currentExp returns to 0 and maxExp is unchanged.
        currentExp += 50;
        if (currentExp >= maxExp)
        {
            currentExp = 0;
            lvl++;
            maxHelth += 10;
            currentHealth = maxHelth;
            maxMagic += 5;
            currentMagic = maxMagic;

            fastAttackDamage += 5;
            slowAttackDamage += 5;

            // DamageUp raises the damage of the projectile that Shoot spawns by 10, and fireDamage
            // is read back to match.
            shootFunc.DamageUp();
            fireDamage = shootFunc.ShowDamage();

            HpMpBarUpdate();
        }
    }
    //END

    //Save-Load
    public void StartPlayerMode()
    {
        // The static flag set by the main menu decides the mode: a new game starts in the tutorial
        // with the default field values, and otherwise stats are read from the save.
        isNewGame = ManagerHelper.isNew;

        if (isNewGame)
        {
            isTutorial = true;
            return;
        }
        isTutorial = false;
        LoadPlayer();
    }

    public void SavePlayer()
    {
        SaveSystem.SavePlayer(this);
    }

    public void LoadPlayer()
    {
        // Only the listed stats come from the save. isNewGame and isTutorial are set by
        // StartPlayerMode, and currentExp and keyFound keep their field values.
        PlayerData playerData = SaveSystem.LoadPlayer();

        lvl = playerData.lvl;
        maxHelth = playerData.maxHelth;
        currentHealth = playerData.currentHealth;
        maxMagic = playerData.maxMagic;
        currentMagic = playerData.currentMagic;
        maxStamina = playerData.maxStamina;
        cooldownMagic = playerData.cooldownMagic;
        fastAttackDamage = playerData.fastAttackDamage;
        slowAttackDamage = playerData.slowAttackDamage;

        hpFlask = playerData.hpFlask;
        mpFlask = playerData.mpFlask;
    }
    //END

    public bool GetRolling()
    {
        return isRolling;
    }
}
