/*
 * One hit's damage. The critical roll happens once, on creation: critChance is a percentage (0 to
 * 100), and a critical adds critDamage percent on top, so 100 damage with critDamage 50 becomes
 * 150.
 */
public class DamageValue
{
	private long damage;
	private bool isCrit;

	public DamageValue(long damage, float critChance, float critDamage)
	{
		isCrit = UnityEngine.Random.Range(0f, 100f) < critChance;
		this.damage = isCrit ? damage + (long)(damage * (double)critDamage / 100.0) : damage;
	}

	public long GetDamage()
	{
		return damage;
	}

	public void SetDamage(long damage)
	{
		this.damage = damage;
	}

	public bool IsCrit()
	{
		return isCrit;
	}
}
