/*
 * Invokes the configured ActionTrigger event when the player presses the Interaction key while
 * inside this object's trigger collider; entering and leaving the trigger toggle nearObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class Chest : MonoBehaviour
{
    public bool nearObject = false;
    public KeyCode Interaction;
    public UnityEvent ActionTrigger;

    void Update () {
        if (nearObject)
        {
            if (Input.GetKeyDown(Interaction))
            {
                ActionTrigger.Invoke();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            nearObject = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            nearObject = false;
        }
    }
}
