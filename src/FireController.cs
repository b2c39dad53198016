/*
 * Holds fire-delay, critical-chance and attack-range settings as inspector fields with no logic.
 */
using UnityEngine;

public class FireController : MonoBehaviour
{

    public int BaseFireDelay;
    public int MinFireDelay;
    public int FireDelay;

    public int BaseCriticalPer;
    public int CriticalPer;

    public float AttackRange;
}
