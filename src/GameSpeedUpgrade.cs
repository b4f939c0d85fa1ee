/// <summary>
/// Upgrade entry for the GameSpeed party upgrade. Before and after texts fill {BONUS_GAME_SPEED}
/// from the game-speed table at the current and the next level, times 100, so 0.25 reads 25. The
/// description adds the permanent-upgrade text under the title and the current/max level.
/// </summary>
public class GameSpeedUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.GameSpeed.Value;
    }

    public override string GetAfterValue()
    {
        double gameSpeed = GameContants.GetGameSpeedValue((int)GetNextLevel()) * 100;

        return localizedDescription.ToString()
            .Replace("{BONUS_GAME_SPEED}", gameSpeed.ToString());
    }

    public override string GetBeforeValue()
    {
        double gameSpeed = GameContants.GetGameSpeedValue((int)GetCurrentLevel()) * 100;

        return localizedDescription.ToString()
            .Replace("{BONUS_GAME_SPEED}", gameSpeed.ToString());
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"The fastest man alive\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }
}
