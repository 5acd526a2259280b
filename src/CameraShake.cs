/*
 * Shakes a Cinemachine virtual camera by raising the Perlin noise amplitude, then sets it back to
 * zero when the timer runs out. Other code reaches it through the static Instance assigned in
 * Awake.
 */
using UnityEngine;
using Cinemachine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance { get; private set; }
    private CinemachineVirtualCamera cnv;
    private float shakeTimer;

    private void Awake()
    {
        Instance = this;
        cnv = GetComponent<CinemachineVirtualCamera>();
    }

    public void Shake(float intesity, float time)
    {
        CinemachineBasicMultiChannelPerlin cbmcp = cnv.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        cbmcp.m_AmplitudeGain = intesity;
        // A new call overwrites both the amplitude and the remaining time rather than adding to
        // them.
        shakeTimer = time;
    }

    private void Update()
    {
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            if (shakeTimer <= 0)
            {
                CinemachineBasicMultiChannelPerlin cbmcp = cnv.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
                cbmcp.m_AmplitudeGain = 0;
            }
        }
    }
}
