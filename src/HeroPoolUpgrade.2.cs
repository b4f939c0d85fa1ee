using UnityEngine;

public class HeroPoolUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.HeroPool.Value;
    }

    public override string GetAfterValue() {
        int nextLevel = (int) GetNextLevel();
        // The hero count is an integer and goes into the placeholder unscaled.
        int attractHeroNumber = GameContants.GetHeroPoolValue(nextLevel);
        return localizedDescription.ToString().Replace("{ATTRACT_HERO_NUMBER}", attractHeroNumber.ToString());
    }

    public override string GetBeforeValue() {
        int curLevel = (int) GetCurrentLevel();
        int attractHeroNumber = GameContants.GetHeroPoolValue(curLevel);
        return localizedDescription.ToString().Replace("{ATTRACT_HERO_NUMBER}", attractHeroNumber.ToString());
    }

    public override string GetDescription()
    {
        return string.Format("Merchant's attraction\n(LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
    }
}
