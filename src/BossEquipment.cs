/*
 * Unity component holding icon sprites, which GameDataManager picks per boss by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossEquipment : MonoBehaviour {
    public List<Sprite> icons;
}
