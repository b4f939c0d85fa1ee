/*
 * A hero's HUD in the dungeon: its health bar fills with the share of health left.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroHUD : MonoBehaviour
{
	public Image hpBar;

	public void SetEnable(bool enable)
	{
		gameObject.SetActive(enable);
	}

	public void UpdateHp(Stats stats)
	{
		hpBar.fillAmount = (float)stats.health.Ratio;
	}
}
