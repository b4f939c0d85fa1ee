/*
 * Heals the whole party by spending the priest's own health. Cast does nothing, so the heal only
 * happens when other code calls Heal. Heal charges the priest, resets its charge count, and then
 * schedules one heal per living hero. Each heal is staggered in time and weakened if that hero's
 * priest-heal cooldown is still running.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class PriestHeal : Passive {
    private Priest priest;
    private int skillLevel;
    
    public override void Init(Unit caster, bool setUnitAsParent) {
        base.Init(caster, setUnitAsParent);
        priest = (Priest) caster;
        skillLevel = priest.GetSkillLevel();
        // Keeps this passive on the regeneration timing rather than its inspector value;
        // GetCastTime converts it.
        this.castTime = GameContants.Values.HP_REGEN_DELAY;
    }

    public override void Cast(List<Unit> additionTargets) {
        // Do nothing
    }

    public override bool CanCast() {
        return true;
    }
    
    private Hero GetLowestHpHero() {
        var heroes = GameplayManager.Instance.heroes;
        // Sorts by health ratio, lowest first, and returns the first hero still alive; it returns
        // null if the list is empty or every hero is dead.
        var result = (from o in heroes orderby o.currentStats.health.Ratio ascending select o).ToList();

        foreach (var o in result) {
            if (!o.IsDead()) {
                return o;
            }    
        }
        
        return null;
    }
    
    public void Heal() {
        float finalCost = priest.GetFinalHealCost();
        priest.currentStats.health.Modify(-finalCost);
        SoundManager.Instance.Play("heal");
        priest.ChargeCount = 0;
        
        
        float delay = 0.1f;
        var heroes = GameplayManager.Instance.heroes;
        foreach (var hero in heroes) {
            if (hero.IsDead()) {
                continue;
            }
            
            // Only a hero with no running cooldown gets a full heal, and only that heal restarts
            // the cooldown. A hero healed again while the cooldown runs gets the diminished
            // amount.
            bool applyDiminishingHeal = hero.GetCurrentPriestHealCooldown() > 0;
            float missingHealth = hero.currentStats.GetMissingHealth();
            // The amount is fixed now, from current missing health, even though the heal itself
            // happens after a delay.
            int healValue = (int) priest.GetHealValue(missingHealth, applyDiminishingHeal);
            
            if (!applyDiminishingHeal) {
                hero.ResetPriestHealCooldown();
            }
            
            var mySequence = DOTween.Sequence();
            mySequence.AppendCallback(() => {
                hero.Heal(healValue);
            }).SetDelay(delay).Play();
            // Staggers the heals 0.1, 0.18, 0.26 seconds and so on, in hero list order. Each
            // lambda captures its own hero, because C# foreach gives every iteration a fresh
            // variable.
            delay += 0.08f;
        }
    }
}
