/*
 * Hands out one class's skill upgrade components by list index, and clears each component's
 * equipment stats before returning it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroSkillUpgradeList : MonoBehaviour 
{
    public List<HeroSkillUpgrade> heroSkillUpgrades;

    public void InitSkills ()
    {
    }

    public HeroSkillUpgrade GetSkillUpgrade (int index)
    {
        HeroSkillUpgrade heroSkillUpgrade = heroSkillUpgrades [index];
        heroSkillUpgrade.SetEquipmentStats (null);

        return heroSkillUpgrade;
    }
}
