/*
 * Enemy projectile that flies horizontally toward the side the player is on. It hurts the player
 * on contact unless they are rolling, and it disappears on hitting a wall or after timeOfLife
 * seconds.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public float speed = 2.5f;
    public float timeOfLife = 3f;
    public int damage = 10;
    private GameObject player;
    private Rigidbody2D rb;

    private float timer = 0f;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        rb.velocity = (Vector2.right * speed);
        // The direction is fixed once at spawn from the player's position. A player left of the
        // arrow mirrors the sprite and reverses the velocity, so the arrow does not follow later
        // movement.
        if (player.transform.position.x < transform.position.x)
        {
            transform.localScale = new Vector2(-1, 1);
            rb.velocity *= -1;
        }
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer > timeOfLife)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D otherObject)
    {
        if (otherObject.CompareTag("Player") && !(otherObject.gameObject.GetComponent<PlayerController>().GetRolling()))
        {
            otherObject.gameObject.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject);
        }
        else
        {
            if (otherObject.CompareTag("Wall"))
            {
                Destroy(gameObject);
            }
        }
    }
}
