/*
 * Spawns the projectile prefab beside the player, mirrored to the facing side, and raises or
 * reports the damage of its FireBall component.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public GameObject projectile;
    public Transform spanwPos;
    public float offsetX;
    public float offsetY;
    private float curOffset;

    public void Spawn()
    {
        // With an offsetX of 0.5, a left-facing shooter (negative scale) spawns the projectile 0.5
        // units to the left of spanwPos.
        if (transform.localScale.x <= 0)
        {
            curOffset = -offsetX;
        }
        else
        {
            curOffset = offsetX;
        }
        Instantiate(projectile, spanwPos.position + new Vector3(curOffset, offsetY, 0), Quaternion.identity);
    }

    public void DamageUp()
    {
        FireBall fireBall = projectile.GetComponent<FireBall>();

        if(fireBall != null)
        {
            fireBall.damage += 10;
        }
    }

    public int ShowDamage()
    {
        FireBall fireBall = projectile.GetComponent<FireBall>();

        if (fireBall == null)
        {
            return 0;
        }

        return fireBall.damage;
    }
}
