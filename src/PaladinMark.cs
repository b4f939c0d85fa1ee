/*
 * A passive that damages its caster unit, the unit it follows on screen in Update, when that unit
 * is struck by a hero whose class is not Paladin. Arming it through SetEnable gives it two charges
 * and reports OnMarkEnabled to its listener. Each qualifying hit spends one charge after a short
 * delay. The last charge, or the caster's death seen in Update, disarms the mark and reports
 * OnMarkDestroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PaladinMark : PassiveAfterGotAttacked
{
    private float minDamage;
    private float maxDamage;
    private float damageFromHealth;
    private float heal;
    private bool enable;
    private int attackCount;
    public delegate void OnPaladinMarkDestroyed();
    private PaladinMarkListener paladinMarkListener;

    public void SetPaladinMarkListener(PaladinMarkListener paladinMarkListener)
    {
        this.paladinMarkListener = paladinMarkListener;
    }
    // Update is called once per frame
    void Update()
    {
        // Hides the mark once it is disarmed. Unity stops calling Update on an inactive object, so
        // after this frame the mark stays idle until SetEnable reactivates it.
        if (!enable)
        {
            gameObject.SetActive(false);
        }

        if (caster != null)
        {
            if (!caster.IsDead())
            {
                transform.position = caster.transform.position;
            }
            else
            {
                // Death clears the charges, so a later SetEnable can arm the mark again.
                enable = false;
                attackCount = 0;
                gameObject.SetActive(false);
                if (paladinMarkListener != null)
                {
                    paladinMarkListener.OnMarkDestroyed();
                }
            }
        }
    }

    public override void Cast(List<Unit> additionTargets)
    {
        // A disarmed mark ignores hits entirely, including base.Cast.
        if (!enable)
        {
            return;
        }

        base.Cast(additionTargets);
        // additionTargets[0] is cast to Hero, so the striking unit must be a Hero. Hits from a
        // Paladin-class hero do not trigger the mark.
        Hero target = (Hero)additionTargets[0];
        if (!target.heroClass.Equals(GameContants.HeroClass.Paladin.Value))
        {
            Sequence seq = DOTween.Sequence();
            seq.AppendCallback(delegate ()
            {
                // Runs 0.15s after the hit. Two qualifying hits use up a fresh arming: the count
                // goes from 2 to 1, then from 1 to 0, which disarms the mark and reports the loss.
                float damage = GetRandomDamage();
                caster.ApplyDamage(damage);
                GameplayManager.CreateNumber(caster, (int)damage, false, new Color(255, 0, 0));
                Debug.Log("cast PaladinMark on: " + caster.gameObject.name);
                attackCount--;
                if (attackCount <= 0)
                {
                    attackCount = 0;
                    enable = false;
                    if (paladinMarkListener != null)
                    {
                        paladinMarkListener.OnMarkDestroyed();
                    }
                }
            });
            seq.SetDelay(0.15f);
            seq.Play();
        }
    }

    public void SetDamageFromhealth(float damageFromHealth)
    {
        this.damageFromHealth = damageFromHealth;
    }

    public void SetDamage(float minDamage, float maxDamage)
    {
        this.minDamage = minDamage;
        this.maxDamage = maxDamage;
    }

    private float GetRandomDamage()
    {
        // The float overload of Range includes both ends, and the health-based part is a flat
        // addition. For example, min 10, max 20 and 5 from health give 15 to 25.
        return UnityEngine.Random.Range(minDamage, maxDamage) + damageFromHealth;
    }

    public void SetHeal(float heal)
    {
        this.heal = heal;
    }

    public float GetHeal()
    {
        return heal;
    }

    public void SetEnable(bool enable)
    {
        // A mark with charges left is not refreshed, so repeated marking cannot extend it.
        if (attackCount > 0)
        {
            return;
        }
        this.enable = enable;
        attackCount = 2;
        gameObject.SetActive(true);
        if (paladinMarkListener != null)
        {
            paladinMarkListener.OnMarkEnabled();
        }
    }

    public interface PaladinMarkListener
    {
        void OnMarkEnabled();
        void OnMarkDestroyed();
    }
}
