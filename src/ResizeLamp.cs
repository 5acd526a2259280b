/*
 * Light around the player that shrinks over time: once a second the Light2D radius drops by step,
 * and reaching 0.5 marks the player dead. Other code refuels it through SetModifierLight and
 * SetModifierTime, and Update applies these on the next frame.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class ResizeLamp : MonoBehaviour
{
    public float lightRadius = 4.0f;
    public float timeLeft;

    PlayerController playerController;
    Light2D lamp;
    int modifierTime;
    int currentTime;
    float modifierLight;
    const float step = 0.022f;

    void Start()
    {
        playerController = GetComponent<PlayerController>();
        lamp = GetComponent<Light2D>();

        lamp.pointLightOuterRadius = lightRadius;

        // UpdatingLamp runs every second from the first frame, so from the 4.0 start the radius
        // takes about 160 ticks to fall to 0.5.
        InvokeRepeating("UpdatingLamp", 0.0f, 1.0f);
    }

    void Update()
    {
        if(modifierTime != 0 || modifierLight != 0)
        {
            FuelLamp();
        }
        // Seconds of light left at the current rate, until the death radius of 0.5. Radius 2.7
        // gives 100.
        timeLeft = (lamp.pointLightOuterRadius - 0.5f) / step;
    }

    private void UpdatingLamp()
    {
        // Уменьшение радиуса источника света
        if (lamp.pointLightOuterRadius > 0)
        {
            lamp.pointLightOuterRadius -= step;
            if (lamp.pointLightOuterRadius <= 0.5)
            {
                playerController.isDead = true;
            }
            currentTime++;
        }
    }

    public void FuelLamp()
    {
        if(modifierLight != 0)
        {
            // A radius above 2.44 jumps straight to 4, while a smaller one grows by the pending
            // amount; for example, 2.0 with a modifier of 1 becomes 3.0, while 2.5 becomes 4.
            if (lamp.pointLightOuterRadius > 2.44)
            {
                lamp.pointLightOuterRadius = 4;
            }
            else
            {
                lamp.pointLightOuterRadius += modifierLight;
            }
            // Modifiers are cleared after use, so each value that is set is applied only once.
            modifierLight = 0;
        }

        if(modifierTime != 0)
        {
            if (currentTime < 120)
            {
                currentTime = 0;
            }
            else
            {
                currentTime -= modifierTime;
            }
            modifierTime = 0;
        }
    }

    public float GetTimeLeft()
    {
        return timeLeft;
    }

    public void SetModifierLight(float value)
    {
        modifierLight = value;
    }

    public void SetModifierTime(int value)
    {
        modifierTime = value;
    }
}
