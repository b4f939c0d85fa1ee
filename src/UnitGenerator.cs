/*
 * Empty class with only a no-argument constructor.
 */
using UnityEngine;

public class UnitGenerator
{
    public UnitGenerator()
    {

    }
}
