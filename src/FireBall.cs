/*
 * Player projectile that flies along the player's facing direction and damages an Enemy or Boss it
 * touches. It plays a hit sound and is removed on a hit, on a wall, or after timeOfLife seconds.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    public float speed = 2.5f;
    public float timeOfLife = 3f;
    public int damage = 10;
    private GameObject player;
    private Rigidbody2D rb;
    public AudioClip hitSound;

    private float timer = 0f;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        rb.velocity = (Vector2.right * speed);
        // Facing is read from the sign of the player's x scale, the same sign Shoot uses for its
        // spawn offset, so a left-facing player (scale -1.5) fires left.
        if (player.transform.localScale.x <= 0)
        {
            transform.localScale = new Vector2(-1 , 1);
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
        if (otherObject.CompareTag("Enemy") || otherObject.CompareTag("Boss"))
        {
            otherObject.gameObject.GetComponent<Enemy>().TakeDamage(damage);
            AudioSource.PlayClipAtPoint(hitSound, transform.position); // Воспроизведение звука в точке позиции файербола
            // PlayClipAtPoint plays through its own temporary audio object, so destroying the
            // fireball right afterwards does not cut off the sound.
            Destroy(gameObject);
        }
        else
        {
            if (otherObject.CompareTag("Wall"))
            {
                AudioSource.PlayClipAtPoint(hitSound, transform.position); // Воспроизведение звука в точке позиции файербола
                Destroy(gameObject);
            }
        }
    }
}
