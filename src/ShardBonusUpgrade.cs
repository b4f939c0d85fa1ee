/// <summary>
/// Upgrade entry for the ShardBonus party upgrade. GetBeforeValue and GetAfterValue fill
/// {SHARD_DROP_BONUS} from the shard-bonus table at the current and the next level, multiplied by
/// 100, so 0.25 displays as 25. The description shows the title and the current/max level.
/// </summary>
public class ShardBonusUpgrade : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.ShardBonus.Value;
    }

    public override string GetAfterValue()
    {
        int incrementLevelTimes = (int)GetNextLevel();
        double shardBonus = GameContants.GetShardBonusValue(incrementLevelTimes) * 100;

        return localizedDescription.ToString()
            .Replace("{SHARD_DROP_BONUS}", shardBonus.ToString());
    }

    public override string GetBeforeValue()
    {
        int incrementLevelTimes = (int)GetCurrentLevel();
        double shardBonus = GameContants.GetShardBonusValue(incrementLevelTimes) * 100;

        return localizedDescription.ToString()
            .Replace("{SHARD_DROP_BONUS}", shardBonus.ToString());
    }

    public override string GetDescription()
    {
        return $"Shard Bonus\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
