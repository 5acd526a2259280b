/*
 * Base enemy logic that chases the player along A* paths from a Seeker and attacks in range. Start
 * caches components, adds a looping footstep source and calls UpdatePath every 0.1 seconds;
 * UpdatePath requests a path only while the player is visible and within checkRadius, and
 * OnPathComplete stores it from waypoint 0. Each physics step runs SightCheck, then either attacks
 * in place when no path remains or runs DistanceCheck, PathCheck, AnimatorBoolsChange and
 * PosChange. Enemy drives the walking, attacking and hurt flags through the public setters.
 */
using Pathfinding;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public float speed = 1f;
    public float nextPointDist = 0.5f;
    public bool enableDebug = false;
    public float checkRadius;
    public float attackRadius;

    protected int curPoint = 0;
    protected float distanceToNextPoint = 0;
    protected float distanceToTarget = 0;
    protected float eyesVerOffset = 0.3f;
    protected Transform target;
    protected Path path;
    protected Seeker seeker;
    protected Rigidbody2D rb;
    protected Animator animator;
    protected Vector2 force;
    protected Vector3 eyesPos;
    protected RaycastHit2D[] raycastHit;

    protected bool isWalking = false;
    protected bool isAttacking =  false;
    protected bool isInSight = false;
    protected bool isHurt = false;
    private AudioSource footAudio;
    public AudioClip footSound;

    protected virtual void Start()
    {
        target = GameObject.FindWithTag("Player").GetComponent<Transform>();
        seeker = GetComponent<Seeker>();
        seeker.drawGizmos = enableDebug;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        footAudio = gameObject.AddComponent<AudioSource>();
        footAudio.loop = true;
        footAudio.clip = footSound;
        footAudio.spatialBlend = 1;
        InvokeRepeating("UpdatePath", 0f, .1f);
    }

    protected void Update()
    {
        DirXCheck();
    }

    protected virtual void FixedUpdate()
    {
        SightCheck();

        // With a missing path, or one whose waypoints are all used, the enemy stands still and
        // attacks only if the last measured distance is within attackRadius.
        if (path == null || ((curPoint >= path.vectorPath.Count) && path != null))
        {
            isWalking = false;

            if (distanceToTarget <= attackRadius)
            {
                ResetTriggers();

                isAttacking = true;
                rb.velocity = Vector2.zero;

                // The int range excludes 2, so each of the two attack triggers has an even chance.
                int i = Random.Range(0, 2);

                if (i <= 0)
                {
                    animator.SetTrigger("Attack1");
                }
                else if (i <= 1)
                {
                    animator.SetTrigger("Attack2");
                }
            }
            AnimatorBoolsChange();
            return;
        }

        DistanceCheck();
        PathCheck();
        AnimatorBoolsChange();
        PosChange();
    }

    protected virtual void ResetTriggers()
    {
        animator.ResetTrigger("Attack1");
        animator.ResetTrigger("Attack2");
    }

    private void UpdatePath()
    {
        UpdDistanceToTarget();

        if (isInSight)
        {
            if (distanceToTarget <= checkRadius)
            {
                seeker.StartPath(rb.position, target.position, OnPathComplete);
            }
        }
    }

    protected void OnPathComplete(Path p)
    {
        // Failed paths are ignored, so the enemy keeps following its previous path, if it has one.
        if (!p.error)
        {
            path = p;
            curPoint = 0;
        }
    }

    //Проверка наличия стен между игроком и мобом
    protected void SightCheck()
    {
        eyesPos = transform.position;
        eyesPos.y += eyesVerOffset;

        Vector2 heading = target.transform.position - transform.position;

        // The ray starts at the enemy's position and has no length limit, so range is enforced by
        // comparing distanceToTarget with checkRadius.
        raycastHit = Physics2D.RaycastAll(transform.position, heading);

        if (raycastHit[0].collider != null)
        {
            // Hits are checked in array order, and the first wall, collision or player hit decides
            // visibility. If no hit carries one of those tags and the player is in range,
            // isInSight keeps its previous value.
            for (int i = 0; i < raycastHit.Length; i ++)
            {
                UpdDistanceToTarget();

                if (distanceToTarget > checkRadius)
                {
                    isInSight = false;
                    break;
                }
                else if (raycastHit[i].collider.CompareTag("Wall") || raycastHit[i].collider.CompareTag("Collision"))
                {
                    isInSight = false;
                    break;
                }
                else if (raycastHit[i].collider.CompareTag("Player") && distanceToTarget <= checkRadius)
                {
                    isInSight = true;
                    break;
                }
            }
        }

        if (enableDebug)
        {
            if (isInSight)
            {
                Debug.DrawRay(transform.position, heading, Color.cyan);
            }
            else
            {
                Debug.DrawRay(transform.position, heading, Color.red);
            }
        }
    }

    //Обновление дистанции до персонажа
    protected void UpdDistanceToTarget()
    {
        distanceToTarget = Vector2.Distance(rb.position, target.position);
    }

    protected virtual void DirXCheck()
    {
        if (!isWalking)
        {
            footAudio.Stop();
        }

        // Turns only while walking and not attacking: a positive x scale faces right when the
        // player is to the right. A player at the same x leaves the facing unchanged.
        if (isAttacking == false && isWalking == true)
        {
            if (transform.position.x < target.position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (transform.position.x > target.position.x)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
    }

    protected virtual void DistanceCheck()
    {
        UpdDistanceToTarget();

        if (isHurt)
        {
            isAttacking = false;
            isWalking = false;
        }
        else
        {
            if (distanceToTarget <= attackRadius)
            {
                isAttacking = true;
                isWalking = false;
                return;
            }
            else if ((distanceToTarget <= checkRadius && distanceToTarget > attackRadius) || curPoint < path.vectorPath.Count)
            {
                isAttacking = false;
                isWalking = true;
                return;
            }
            else
            {
                isAttacking = false;
                isWalking = false;
            }
        }
    }

    protected virtual void PathCheck()
    {
        // Inside FixedUpdate, Time.deltaTime is the physics step, so with speed 1 and a step of
        // 0.02 the force magnitude is 0.02.
        Vector2 direction = ((Vector2)path.vectorPath[curPoint] - rb.position).normalized;
        force = direction * speed * Time.deltaTime;
        distanceToNextPoint = Vector2.Distance(rb.position, path.vectorPath[curPoint]);

        // At most one waypoint is passed per step. After the last one, curPoint equals the
        // waypoint count and the next FixedUpdate takes the standing branch.
        if (distanceToNextPoint < nextPointDist)
        {
            curPoint ++;
        }
    }

    protected virtual void PosChange()
    {

        // Force is applied only while walking and neither attacking nor hurt; footsteps keep
        // looping until DirXCheck sees walking end.
        if (isWalking && !isAttacking && !isHurt)
        {
            rb.AddForce(force);

            if (!footAudio.isPlaying)
            {
                footAudio.Play();
            }
        }
    }

    public void AnimatorBoolsChange()
    {
        animator.SetBool("isAttacking", isAttacking);
        animator.SetBool("isWalking", isWalking);
    }

    public bool IsAttacking
    {
        get { return isAttacking; }
    }

    public void StartAttack()
    {
        isAttacking = true;
    }

    public void CancelAttack()
    {
        isAttacking = false;
    }

    public void SetWalking(bool newValue)
    {
        isWalking = newValue;
    }

    public bool GetWalking()
    {
        return isWalking;
    }

    public void SetHurt(int newValue)
    {
        if (newValue == 1)
        {
            isHurt = true;
        }
        else
        {
            isHurt = false;
        }
    }

    public bool GetHurt()
    {
        return isHurt;
    }
}
