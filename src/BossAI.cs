/*
 * Boss variant of the base chase AI. Once its path is missing or used up and the player is within
 * attackRadius, it clears its four attack triggers and fires one of them. Otherwise it follows the
 * path exactly as the base FixedUpdate does; Start, path requests and distance updates come from
 * the base class.
 */
using UnityEngine;
using Pathfinding;
public class BossAI : EnemyAI
{
    protected override void FixedUpdate()
    {
        SightCheck();

        if (path == null || ((curPoint >= path.vectorPath.Count) && path != null))
        {
            isWalking = false;

            if (distanceToTarget <= attackRadius)
            {
                animator.ResetTrigger("Attack1");
                animator.ResetTrigger("Attack2");
                animator.ResetTrigger("Attack3");
                animator.ResetTrigger("Attack4");
                isAttacking = true;
                rb.velocity = Vector2.zero;

                // Random.Range with ints excludes the upper bound, so i is 0 to 3 and each of the
                // four attacks has a one-in-four chance.
                int i = Random.Range(0, 4);

                if (i <= 0)
                {
                    animator.SetTrigger("Attack1");
                }
                else if (i <= 1)
                {
                    animator.SetTrigger("Attack2");
                }
                else if (i <= 2)
                {
                    animator.SetTrigger("Attack3");
                }
                else if (i <= 3)
                {
                    animator.SetTrigger("Attack4");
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

    private void ResetBossTriggers()
    {
        animator.ResetTrigger("Attack1");
        animator.ResetTrigger("Attack2");
        animator.ResetTrigger("Attack3");
        animator.ResetTrigger("Attack4");
    }
}
