/*
 * Gives a unit its universe aura: a copy of the aura prefab placed on the unit and parented to it,
 * so it follows the unit. A hero then applies its own rule for showing it (none in universe 1).
 */
using UnityEngine;

public class AuraManager : MonoBehaviour
{
	[HideInInspector]
	public static AuraManager Instance;

	public UniverseAura auraPrefab;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(transform.root.gameObject);
	}

	public void CreateAura(Unit unit, string heroClass)
	{
		UniverseAura aura = Instantiate(auraPrefab, unit.transform.position, Quaternion.identity);
		aura.name = heroClass + " Aura";
		aura.transform.parent = unit.transform;
		unit.SetUniverseAura(aura);

		Hero hero = unit as Hero;
		if (hero != null)
		{
			hero.SetEnableUniverseAura(true);
		}
	}
}
