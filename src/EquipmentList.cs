/*
 * The equipment templates of one subtype: the normal items, indexed by rank (the mysterious chest
 * and the shop), and the legendary items ordered from most common to rarest (the legendary chest
 * draws indices 0-2, 3-5, 6-7, then 8 onward).
 */
using System.Collections.Generic;

public class EquipmentList
{
	public string equipmentSubType;
	public List<Equipment> normalEquipments = new List<Equipment>();
	public List<Equipment> legendaryEquipments = new List<Equipment>();

	public EquipmentList(string equipmentSubType)
	{
		this.equipmentSubType = equipmentSubType;
	}

	/// <summary>
	/// A copy of the list; the templates themselves are shared.
	/// </summary>
	public List<Equipment> GetAllNormalEquipment()
	{
		return new List<Equipment>(normalEquipments);
	}

	public List<Equipment> GetAllLegendaryEquipment()
	{
		return new List<Equipment>(legendaryEquipments);
	}
}
