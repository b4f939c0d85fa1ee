/*
 * Unity component whose constructor, Start and Update do nothing.
 */
using UnityEngine;
using I2.Loc;

public class UnitGrowthStat : MonoBehaviour
{
    public UnitGrowthStat()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
