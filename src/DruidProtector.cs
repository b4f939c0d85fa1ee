/*
 * Init starts the attack count at 4, fetches the attack component and fades the unit in.
 * SetDruidProtectorListener must follow, since it uses that component and replaces the count with
 * the druid's value. Each DecreseAttackCount lowers the shown count, and reaching zero sets health
 * to zero and runs OnDie, which calls the listener back.
 */
using UnityEngine;

/// <summary>
/// Summoned protector that disappears after its druid's number of attacks and tells its druid when it
/// dies.
/// </summary>
public class DruidProtector : Hero
{
    public interface DruidProtectorListener
    {
        void OnProtectorDisappeared();
        bool DoAttackSameTarget();
        DamageValue OnGetDamageBonusAttackingSameTarget(DamageValue originalDamage);
    }

    [SerializeField]
    private GameObject chargeGameObject;
    [SerializeField]
    private TextMesh chargeCountText;

    private int remainingAttackCount;
    private DruidProtectorListener listener;
    private DruidProtectorAttack druidProtectorAttack;
    // Use this for initialization
    public override void Init(int level, Stats additionalStats)
    {
        base.Init(level, additionalStats);
        heroClass = GameContants.HeroClass.DruidProtector.Value;

        chargeGameObject.SetActive(false);

        // 4 attacks until SetDruidProtectorListener takes the druid's count.
        remainingAttackCount = 4;
        chargeCountText.text = remainingAttackCount.ToString();

        druidProtectorAttack = GetComponent<DruidProtectorAttack>();

        FadeIn();
    }

    public void SetDruidProtectorListener(DruidProtectorListener listener)
    {
        this.listener = listener;
        druidProtectorAttack.SetDruidProtectorListener(listener);
        // The cast needs the listener to be a Druid; any other implementation throws
        // InvalidCastException.
        Druid druid = (Druid)listener;
        remainingAttackCount = druid.GetProtectorAttackCount(druid.GetHeroData().GetSkillLevel(0));
        chargeCountText.text = remainingAttackCount.ToString();
    }

    public override void OnMovedToNewDungeon()
    {
        base.OnMovedToNewDungeon();
    }

    public override void OnArrivedToNewDungeon()
    {
        base.OnArrivedToNewDungeon();
    }

    public void DecreseAttackCount()
    {
        remainingAttackCount--;
        chargeCountText.text = remainingAttackCount.ToString();

        // Removal happens when the count hits exactly 0.
        if(remainingAttackCount == 0)
        {
            KillMySelf();
        }
    }

    public override void OnDie()
    {
        base.OnDie();
        // The listener is still null if the protector dies before SetDruidProtectorListener runs.
        if (listener != null)
        {
            listener.OnProtectorDisappeared();
        }
    }

    private void KillMySelf()
    {
        currentStats.health.Set(0, 0);
        OnDie();
    }
}
