using System;
using UnityEngine;
using I2.Loc;

public class GameSpeedUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.GameSpeed.Value;
    }

    public override string GetAfterValue() {
        // The speed bonus is scaled by 100 for display, so 0.1 reads as 10.
        double gameSpeedBonus = GameContants.GetGameSpeedValue((int)GetNextLevel())*100;
        return localizedDescription.ToString().Replace("{BONUS_GAME_SPEED}", gameSpeedBonus.ToString());
    }

    public override string GetBeforeValue() {
        double gameSpeedBonus = GameContants.GetGameSpeedValue((int)GetCurrentLevel()) * 100;
        return localizedDescription.ToString().Replace("{BONUS_GAME_SPEED}", gameSpeedBonus.ToString());
    }

    /// <summary>
    /// The permanent-upgrade key is assigned before use, so the third line is always that key's
    /// text.
    /// </summary>
    public override string GetDescription() {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";
        return string.Format("The fastest man alive\n(LV.{0}/{1})\n{2}", GetCurrentLevel(), GetMaxLevel(), localizedPermanentUpgradeString.ToString());
    }
}
