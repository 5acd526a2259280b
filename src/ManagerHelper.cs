/*
 * Holds one static flag that survives scene loads and tells the player whether to start fresh.
 */
using UnityEngine;

public class ManagerHelper : MonoBehaviour
{
    public static bool isNew = true; //for menu
}
