/// <summary>
/// Pairs a bonus stat kind with its value, which is kept as a string.
/// </summary>
[System.Serializable]
public class UnitBonusStat
{
    public enum UnitBonusStatType
    {
        BonusDamage,
        BonusDamagePercentage,
        BonusHp,
        BonusHpPercentage,
        BonusCrit,
        BonusCritDamage,
        BonusEvasion,
        BonusGold,
        BonusExp
    }

    public UnitBonusStatType bonusStatType;
    public string value;
}
