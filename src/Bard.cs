/*
 * Initializes like the base Hero, adding no stats or skills.
 */
using UnityEngine;

public class Bard : Hero
{
    private int test;
    // Use this for initialization
    public override void Init(int level, Stats additionalStats)
    {
        base.Init(level, additionalStats);
    }
}
