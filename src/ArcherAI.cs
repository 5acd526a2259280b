/*
 * Drives a ranged enemy that moves only vertically until it is level with the player, then shoots
 * when the player is within attackRadius. Each physics step runs SightCheck, DistanceCheck,
 * AnimatorBoolsChange and PosChange in that order, so the flags set by DistanceCheck reach the
 * animator and the force in the same step. Unlike the base Start, this Start schedules no path
 * requests and adds no footstep audio.
 */
using UnityEngine;
using Pathfinding;

public class ArcherAI : EnemyAI
{
    /// <summary>
    /// Height tolerance for lining up. With the archer at y 0 and the player at y 0.05, the gap is
    /// 0.05, so it may shoot; at a gap of 0.5 it walks instead.
    /// </summary>
    private float verticalDist = 0.1f;

    protected override void Start()
    {
        target = GameObject.FindWithTag("Player").GetComponent<Transform>();
        seeker = GetComponent<Seeker>();
        seeker.drawGizmos = enableDebug;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    protected override void FixedUpdate()
    {
        SightCheck();
        DistanceCheck();
        AnimatorBoolsChange();
        PosChange();
    }

    protected override void DistanceCheck()
    {
        UpdDistanceToTarget();

        if (isHurt)
        {
            isAttacking = false;
            isWalking = false;
        }
        else
        {
            if (isInSight)
            {
                if (Mathf.Abs(rb.position.y - target.position.y) <= verticalDist)
                {
                    if (distanceToTarget <= attackRadius)
                    {
                        isAttacking = true;
                        isWalking = false;
                        rb.velocity = Vector2.zero;
                        // The trigger is set again on every physics step for as long as the player
                        // stays level and in range.
                        animator.SetTrigger("Attack");
                    }
                    else
                    {
                        // Level with the player but too far away, it neither walks nor shoots,
                        // because its only movement is vertical.
                        isAttacking = false;
                        isWalking = false;
                    }
                }
                else
                {
                    isAttacking = false;
                    isWalking = true;
                }
            }
            else
            {
                isWalking = false;
                isAttacking = false;
            }
        }
    }

    protected override void ResetTriggers()
    {
        animator.ResetTrigger("Attack");
    }

    protected override void PosChange()
    {
        PathCheck();
        if (isWalking && isInSight && !isAttacking && !isHurt && Mathf.Abs(rb.position.y - target.position.y) > verticalDist)
        {
            rb.AddForce(force);
        }
    }

    protected override void PathCheck()
    {
        Vector2 direction = ((Vector2)target.position - rb.position).normalized;
        // Zeroing x keeps the force purely vertical. Inside FixedUpdate, Time.deltaTime returns
        // the physics step.
        direction.x = 0;
        force = direction * speed * Time.deltaTime;
    }

    protected override void DirXCheck()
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
