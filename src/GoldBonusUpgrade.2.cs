using System;
using UnityEngine;

public class GoldBonusUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.GoldBonus.Value;
    }

    public override string GetAfterValue() {
        int nextLevel = (int) GetNextLevel();
        // The fraction times 100 fills the placeholder, so 0.2 shows 20.
        double goldBonus = GameContants.GetGoldBonusValue(nextLevel)*100;
        // The video-reward value is read here, but only the drop bonus reaches the text.
        double goldBonusFromVideoReward = GameContants.GetGoldBonusFromVideoRewardValue(nextLevel);
        return localizedDescription.ToString().Replace("{BONUS_GOLD_DROP}", goldBonus.ToString());
    }

    public override string GetBeforeValue() {
        int curLevel = (int)GetCurrentLevel();
        double goldBonus = GameContants.GetGoldBonusValue(curLevel)*100;
        double goldBonusFromVideoReward = GameContants.GetGoldBonusFromVideoRewardValue(curLevel);
        return localizedDescription.ToString().Replace("{BONUS_GOLD_DROP}", goldBonus.ToString());
    }

    public override string GetDescription()
    {
        return string.Format("Gold Bonus\n(LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
    }
}
