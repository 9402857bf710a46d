using UnityEngine;

/// <summary>
/// The marines waiting at the start point; while isOnStop is set they go to the stopped vehicle.
/// </summary>
public class ArmForceBehavior : MonoBehaviour
{
    public static bool isOnStop;
}
