/*
 * Holds the UI references for one hero's stat sheet, wires its level-up button to LevelUp at
 * Start, and provides a helper that renders stat values as whole numbers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeroStatPanel : MonoBehaviour
{
	[HideInInspector] public int savedIndex;
	[HideInInspector] public Stats heroStat;
    public EquipmentPanel equipmentPanel;
	public Button levelUpButton;
	public Text levelUpText;
	public ImageAnimation heroImageAnimation;
	public Text heroClassText;
	public Text awakeningValueText;
	public Text levelValueText;
	public Text expValueText;
	public Text damageValueText;
	public Text healthValueText;
	public Text healthRegenValueText;
	public Text critValueText;
	public Text critDamageValueText;
	public Text evasionValueText;
	public Text damageReductionValueText;
	public Text goldBonusValueText;
	public Text expBonusValueText;
	

	void Start()
	{
		levelUpButton.onClick.AddListener(() => {
			LevelUp();
		});
    }

	public void RefreshData() {
    }

    public void UpdateTotalExpAndLevel() {
    }

    private string ConvertStaValueToString(float value) {
        // Math.Floor rounds toward negative infinity before the cast, so 12.7 shows as "12" and
        // -0.5 shows as "-1".
        return ((int)Math.Floor(value)).ToString();
    }

    public void DecreaseLevel()
    {
        
    }

    public void IncreaseLevel()
    {
        
    }

    public void LevelUp()
    {
    }
}
