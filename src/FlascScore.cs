/*
 * Empty component whose Start and Update hooks contain no code.
 */
using UnityEngine;

public class FlascScore : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
