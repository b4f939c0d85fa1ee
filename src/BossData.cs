/*
 * Unity component that pairs a boss key string with a list of sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossData : MonoBehaviour
{
    public string bossKey;
    public List<Sprite> sprites;
}
