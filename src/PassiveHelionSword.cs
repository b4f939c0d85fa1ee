/*
 * Gives the unit a row of sword sprites that fill in one at a time, each time this
 * after-being-attacked passive is cast. Init records each sword's starting local position. Cast
 * then shows the next sword through ActivateSword, which fades the sword in, lifts it and advances
 * swordCount. ResetSwords uses the stored positions to hide every sword and undo the lift.
 * AllSwordsActivated and GetSwords let other code check or use the full set.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PassiveHelionSword : PassiveAfterGotAttacked {
    [SerializeField]
    private List<GameObject> swords;
    [SerializeField]
    private string activateSwordSoundEffect;

    /// <summary>
    /// Filled by Init in the same order as swords, so ResetSwords can undo the 0.15 upward move of
    /// each sword by index.
    /// </summary>
    private List<Vector3> initialPositions;

    /// <summary>
    /// Index of the next sword to show, and the number shown so far; ActivateSword advances it and
    /// ResetSwords sets it back to zero.
    /// </summary>
    private int swordCount;
    int maxSword = 7;

    public override void Init(Unit caster, bool setUnitAsParent) {
        base.Init(caster, setUnitAsParent);

        swordCount = 0;
        initialPositions = new List<Vector3>();
        for (int i = 0; i != swords.Count; i++) {
            initialPositions.Add(swords[i].transform.localPosition);
        }
    }

    public void ResetSwords() {
        swordCount = 0;
        for (int i = 0; i != swords.Count; i++) {
            var sword = swords[i];
           
            sword.gameObject.SetActive(false);
            sword.transform.localPosition = initialPositions[i];
            sword.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.01f);

            var spriteRenderer = sword.GetComponent<SpriteRenderer>();
            spriteRenderer.DOFade(0f, 0.3f);
        }
    }

    public override void Cast(List<Unit> additionTargets) {
        base.Cast(additionTargets);

        // Stops adding swords once seven are shown. For example, after three casts swordCount is
        // 3, so the next cast shows swords[3].
        if (swordCount < maxSword) {
            swords[swordCount].gameObject.SetActive(true);
            ActivateSword(swords[swordCount]);
        }
    }

    public void ActivateSword(GameObject sword) {
        sword.SetActive(true);
        var spriteRenderer = sword.GetComponent<SpriteRenderer>();
        spriteRenderer.DOFade(1f, 0.3f);
        var swordY = sword.transform.localPosition.y;
        // Lifts from the current height, so a sword that is activated twice without a reset ends
        // up 0.3 higher.
        sword.transform.DOLocalMoveY(swordY + 0.15f, 0.2f);

        if (SoundManager.Instance.SoundExists (activateSwordSoundEffect)) {
            SoundManager.Instance.Play(activateSwordSoundEffect);
        }
        swordCount++;
    }

    public bool AllSwordsActivated() {
        // Reads each sword's active flag rather than swordCount, so a sword shown through
        // ActivateSword directly also counts.
        for (int i = 0; i != swords.Count; i++) {
            if (!swords[i].activeSelf) {
                return false;
            }
        }

        return true;
    }

    public List<GameObject> GetSwords() {
        return swords;
    }
}
