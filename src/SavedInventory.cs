/*
 * Keeps the saved equipment list and the gear of four party slots. Most methods that change either
 * one then call GameDataManager.Instance.SaveInventory. Each item gets an integer id from
 * currentId, which is incremented before each new item, so after FirstInit the ids run 0, 1, 2. A
 * party slot maps each equipment-type key to one of those ids, or to -1 when empty, and the
 * isEquiped flag on an item mirrors whether some slot points at it. Chest methods wrap a template
 * Equipment with a fresh id and generated bonuses and then append it, and AutoEquip fills a slot
 * from a preset, then with rings, then with a weapon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SavedInventory
{
    public int currentId; //la o noua universalitate e necesar ca id = -1 fiindca la insertToInventory se incrementeaza id
    /// <summary>
    /// Items are kept in insertion order, except that RandomNewBonuses appends the item again at
    /// the end. GetItem indexes this list by position, while GetEquipment looks items up by id.
    /// </summary>
    public List<SavedEquipment> inventory;
    /// <summary>
    /// The reset and universe methods always rebuild this list with exactly four entries, indexed 0
    /// to 3 by party slot.
    /// </summary>
    public List<PartyMemberEquipment> partyMemberEquipments;
    /// <summary>
    /// Leaves both lists null, so the fields must be filled, as FirstInit does, before any other
    /// call.
    /// </summary>
    public SavedInventory()
    {
       

    }

    /// <summary>
    /// Starts an empty inventory and four party slots with all four equipment types set to -1.
    /// </summary>
    public void FirstInit()
    {
        currentId = -1;

        inventory = new List<SavedEquipment>();
        partyMemberEquipments = new List<PartyMemberEquipment>()
        {
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment()
        };
    }

    /// <summary>
    /// Carries into a new run only the items that have at least one legendary bonus. The party
    /// slots go back to four empty ones, and the kept items are renumbered from 0 and unequipped.
    /// For example, ids 3, 7 and 9, where only 3 and 9 are legendary, become ids 0 and 1 with
    /// currentId at 1. This method does not call SaveInventory itself.
    /// </summary>
    public void ToTheNextUniverse()
    {
        partyMemberEquipments = new List<PartyMemberEquipment>()
        {
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment()
        };
        // The old items are walked from this copy while the field points at a new list that
        // receives the ones that survive.
        List<SavedEquipment> inventoryClone = new List<SavedEquipment>(inventory);
        inventory = new List<SavedEquipment>();
        currentId = -1;

        foreach (SavedEquipment item in inventoryClone)
        {
            if(item.legendaryStatBonuses.Count > 0)
            {
                currentId++;
                item.id = currentId;
                // The flag is cleared because every party slot was just replaced with an empty
                // one.
                item.isEquiped = false;
                inventory.Add(item);
            }
        }
    }

    /// <summary>
    /// Empties one party slot and closes the gap. Its items are unequipped, the slot is dropped,
    /// the later slots shift forward and a fresh empty slot pads the end. For example, slots A, B,
    /// C, D with slotIndex 1 become A, C, D and an empty slot.
    /// </summary>
    public void ResetPartyMemberEquipment(int slotIndex)
    {
        foreach (KeyValuePair<string, int> partyEquipment in partyMemberEquipments[slotIndex].equipments)
        {
            // An entry other than -1 holds an item id, which is looked up with GetEquipment; that
            // call returns null when no item has the id.
            if (partyEquipment.Value != -1)
            {
                GetEquipment(partyEquipment.Value).isEquiped = false;
            }
        }
        // Setting the entry to null marks it for the filter below, which keeps the other slots in
        // their order.
        partyMemberEquipments[slotIndex] = null;

        List<PartyMemberEquipment> newPartyMemberEquipments = new List<PartyMemberEquipment>();
       foreach (PartyMemberEquipment pme in partyMemberEquipments)
        {
            if(pme != null)
            {
                newPartyMemberEquipments.Add(pme);
            }
        }

        // The result always has four entries, and positions past the kept slots stay as new empty
        // ones.
        partyMemberEquipments = new List<PartyMemberEquipment>()
        {
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment()
        };

        for(int i = 0; i != partyMemberEquipments.Count; ++i)
        {
            if(i < newPartyMemberEquipments.Count)
            {
                partyMemberEquipments[i] = newPartyMemberEquipments[i];
            }
        }

        GameDataManager.Instance.SaveInventory();
    }

    public void ResetPartyMemberEquipment()
    {
        for (int i = 0; i != inventory.Count; i++)
        {
            inventory[i].isEquiped = false;
        }

        partyMemberEquipments = new List<PartyMemberEquipment>()
        {
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment(),
            new PartyMemberEquipment()
        };

        GameDataManager.Instance.SaveInventory();
    }

    /// <summary>
    /// Removes by reference only; a party slot that still stores this item's id is left unchanged.
    /// </summary>
    public void RemoveEquipment(SavedEquipment savedEquipment)
    {
        inventory.Remove(savedEquipment);
        GameDataManager.Instance.SaveInventory();
    }

    /// <summary>
    /// currentId only grows here, so the id of an item removed by RemoveEquipment is not handed out
    /// again until ToTheNextUniverse resets the counter.
    /// </summary>
    public void InsertToInventory(string key, int rank, string equipmentType, string equipmentSubType)
    {
        currentId++;
        inventory.Add(new SavedEquipment(currentId, rank, key, equipmentType, equipmentSubType));
        GameDataManager.Instance.SaveInventory();
    }

    public void InsertToInventory(Equipment equipment)
    {
        currentId++;
        inventory.Add(new SavedEquipment(currentId, equipment.equipmentRank, equipment.equipmentKey,
            equipment.equipmentType, equipment.equipmentSubType));
        GameDataManager.Instance.SaveInventory();
    }

    /// <summary>
    /// Here rank is an index into equipments, so the list must have more than rank entries, and the
    /// item keeps the template's own equipmentRank. Enchanted bonuses are generated before the name
    /// because the name generator is given their count.
    /// </summary>
    public SavedEquipment InsertToInventoryFromMysteriousChest(List<Equipment> equipments, int rank)
    {
        Equipment equipment = equipments[rank];

        currentId++;
        SavedEquipment savedEquipment = new SavedEquipment(currentId, equipment.equipmentRank, equipment.equipmentKey,
            equipment.equipmentType, equipment.equipmentSubType);
        savedEquipment = EquipmentBonusGenerator.GenerateEnchantedBonus(savedEquipment);
        savedEquipment.equipmentName = GameDataManager.Instance.equipmentDatabase.GetEquipmentNameGenerator()
            .GetRandomEnchantedName(savedEquipment.equipmentSubType, savedEquipment.enchantedStatBonuses.Count);
        inventory.Add(savedEquipment);
        GameDataManager.Instance.SaveInventory();
        return savedEquipment;

    }

    /// <summary>
    /// Picks a random template, since int Random.Range excludes its upper bound and so covers
    /// indexes 0 to Count-1. The given rank replaces the template's own rank.
    /// </summary>
    public SavedEquipment InsertRingToInventoryFromMysteriousChest(List<Equipment> equipments, int rank)
    {
        Equipment equipment = equipments[UnityEngine.Random.Range(0, equipments.Count)];

        currentId++;
        SavedEquipment savedEquipment = new SavedEquipment(currentId, rank, equipment.equipmentKey,
            equipment.equipmentType, equipment.equipmentSubType);
        savedEquipment = EquipmentBonusGenerator.GenerateEnchantedBonus(savedEquipment);
        savedEquipment.equipmentName = GameDataManager.Instance.equipmentDatabase.GetEquipmentNameGenerator()
            .GetRandomEnchantedName(savedEquipment.equipmentSubType, savedEquipment.enchantedStatBonuses.Count);
        inventory.Add(savedEquipment);
        GameDataManager.Instance.SaveInventory();
        return savedEquipment;

    }

    /// <summary>
    /// Rolls a rarity tier by weight, then picks a random template inside that tier's index band.
    /// Because int Random.Range excludes its upper bound, the bands are 0-2, 3-5, 6-7 and 8 to the
    /// last index. So equipments must be sorted by tier and hold at least nine entries.
    /// </summary>
    public SavedEquipment InsertToInventoryFromLegendaryChest(List<Equipment> equipments)
    {
        // The weights total 1.55, which gives chances of about 51.6%, 32.3%, 12.9% and 3.2%.
        Dictionary<int, float> probabilities = new Dictionary<int, float>()
        {
            //rankIndex , prob
            {0, 0.80f},
            {1, 0.50f},
            {2, 0.20f},
            {3, 0.05f}
        };

        int wantedRarityIndex = GetRandomRarityIndex(probabilities);

        Equipment wantedEquipment = null;

        if (wantedRarityIndex == 0)
        {
            wantedEquipment = equipments[UnityEngine.Random.Range(0, 3)];
        }
        else if(wantedRarityIndex == 1)
        {
            wantedEquipment = equipments[UnityEngine.Random.Range(3, 6)];
        }
        else if (wantedRarityIndex == 2)
        {
            wantedEquipment = equipments[UnityEngine.Random.Range(6, 8)];
        }
        else
        {
            wantedEquipment = equipments[UnityEngine.Random.Range(8, equipments.Count)];
        }

        currentId++;
        SavedEquipment savedEquipment = new SavedEquipment(currentId, wantedEquipment.equipmentRank, wantedEquipment.equipmentKey,
            wantedEquipment.equipmentType, wantedEquipment.equipmentSubType);
        savedEquipment = EquipmentBonusGenerator.GenerateLegendaryBonus(savedEquipment);
        savedEquipment.equipmentName = GameDataManager.Instance.equipmentDatabase.GetEquipmentNameGenerator()
            .GetRandomLegendaryName(savedEquipment.equipmentSubType);
        inventory.Add(savedEquipment);
        GameDataManager.Instance.SaveInventory();
        return savedEquipment;
    }

    /// <summary>
    /// Moves the item to the end under a fresh id with new legendary bonuses; the same object is passed
    /// in and added to the list.
    /// </summary>
    public SavedEquipment RandomNewBonuses(SavedEquipment savedEquipment)
    {
        savedEquipment = EquipmentBonusGenerator.GenerateLegendaryBonus(savedEquipment);
        currentId++;
        savedEquipment.id = currentId;
        inventory.Remove(savedEquipment);
        inventory.Add(savedEquipment);
        GameDataManager.Instance.SaveInventory();
        return savedEquipment;
    }

    /// <summary>
    /// Draws a number in [0, total] and subtracts the weights in the dictionary's enumeration order
    /// until the remainder falls below one of them. For example, with the legendary-chest weights,
    /// rnd 1.0 is not below 0.80 and leaves 0.20, which is below 0.50, so key 1 is returned.
    /// </summary>
    private int GetRandomRarityIndex(Dictionary<int, float> probs)
    {
        //weights need not total 100%.
        float total = 0;

        foreach (KeyValuePair<int, float> item in probs)
        {
            total += item.Value;
        }
     
        float rnd = UnityEngine.Random.value * total;
        foreach (KeyValuePair<int, float> item in probs)
        {
            if (rnd < item.Value)
            {
                return item.Key;
            }

            rnd -= item.Value;
        }

        // Reached when rnd equals the total (Random.value can return 1.0) or when float rounding
        // leaves a remainder; the last key then wins. Last throws on an empty dictionary.
        return probs.Keys.Last();

    }

    /// <summary>
    /// Raises the item one upgrade level ("+N"); the shard cost is paid by the caller.
    /// </summary>
    public void UpgradeEquipment(SavedEquipment savedEquipment)
    {
        savedEquipment.upgradeLevel++;
        GameDataManager.Instance.SaveInventory();
    }

    /// <summary>
    /// slotIndex is a position in the inventory list, not an item id.
    /// </summary>
    public SavedEquipment GetItem(int slotIndex)
    {
        return inventory[slotIndex];
    }

    /// <summary>
    /// Sets the entry to -1 and clears the flag on the passed item. The two are not compared, so
    /// they must refer to the same item.
    /// </summary>
    public void RemoveEquipment(int partySlotIndex, string equipmentType, SavedEquipment savedEquipment)
    {
        partyMemberEquipments[partySlotIndex].equipments[equipmentType] = -1;
        savedEquipment.isEquiped = false;
        GameDataManager.Instance.SaveInventory();
    }

    /// <summary>
    /// An occupied entry has its old item unequipped first so that item's flag does not stay set.
    /// equipmentType must be one of the four keys a PartyMemberEquipment starts with, or the
    /// dictionary indexer throws.
    /// </summary>
    public void Equip(int partySlotIndex, string equipmentType, SavedEquipment savedEquipment)
    {
        int currentEquippedItemId = partyMemberEquipments[partySlotIndex].equipments[equipmentType];
        if (currentEquippedItemId != -1)
        {
            GetEquipment(currentEquippedItemId).isEquiped = false;
        }

        partyMemberEquipments[partySlotIndex].equipments[equipmentType] = savedEquipment.id;

        savedEquipment.isEquiped = true;
        GameDataManager.Instance.SaveInventory();
    }

    public PartyMemberEquipment GetPartyMemberEquipment(int index)
    {
        return partyMemberEquipments[index];
    }

    /// <summary>
    /// Linear search by id that returns null when no item matches.
    /// </summary>
    public SavedEquipment GetEquipment(int id)
    {
        return inventory.Find(x => x.id == id);
    }

    /// <summary>
    /// Leaves out equipped items, so the auto-equip code only considers free ones; every call also
    /// writes a log line.
    /// </summary>
    public List<SavedEquipment> GetEquipmentListBySubType(string subType)
    {
        Debug.Log("GetEquipmentListBySubType: " + subType);
        return inventory.FindAll(x => x.equipmentSubType.Equals(subType) && !x.isEquiped);
    }

    /// <summary>
    /// The order matters: the preset may fill the weapon and first two ring entries, and the later
    /// steps only fill entries that are still -1. None of these steps touches the third ring entry.
    /// </summary>
    public void AutoEquip(int partySlotIndex, string heroClass)
    {
        TryToEquipFromPreset(partySlotIndex, heroClass);

        //ring
        if (!AreRingsFullyEquiped(partySlotIndex))
        {
            AutoEquipRing(partySlotIndex);
        }

        //weapon
        if (!IsEquipedWeapon(partySlotIndex))
        {
            AutoEquipWeapon(partySlotIndex, heroClass);
        }
    }

    /// <summary>
    /// Equips each preset id that is set, exists and is not already equipped, replacing what the
    /// slot holds. SingleOrDefault throws if two items share an id, so ids must stay unique.
    /// </summary>
    private void TryToEquipFromPreset(int partySlotIndex, string heroClass)
    {
        SavedEquipmentPreset savedEquipmentPreset = GameDataManager.Instance.GetSavedEquipmentPreset();
        SavedEquipmentPreset.SavedEquipmentForHero savedEquipmentForHero = savedEquipmentPreset.GetSaveEquipmentForHero(heroClass);

        int weaponID = savedEquipmentForHero.GetEquipmentID(GameContants.EquipmentType.Weapon.Value);
        int firstRingID = savedEquipmentForHero.GetEquipmentID(GameContants.EquipmentType.RingFirst.Value);
        int secondRingID = savedEquipmentForHero.GetEquipmentID(GameContants.EquipmentType.RingSecond.Value);

        if (weaponID != -1)
        {
            SavedEquipment equipmentToEquip = inventory.Where(x => x.id == weaponID && !x.isEquiped).SingleOrDefault();
            if (equipmentToEquip != null)
            {
                Equip(partySlotIndex, GameContants.EquipmentType.Weapon.Value, equipmentToEquip);
            }
        }

        if (firstRingID != -1)
        {
            SavedEquipment equipmentToEquip = inventory.Where(x => x.id == firstRingID && !x.isEquiped).SingleOrDefault();
            if (equipmentToEquip != null)
            {
                Equip(partySlotIndex, GameContants.EquipmentType.RingFirst.Value, equipmentToEquip);
            }
        }


        if (secondRingID != -1)
        {
            SavedEquipment equipmentToEquip = inventory.Where(x => x.id == secondRingID && !x.isEquiped).SingleOrDefault();
            if (equipmentToEquip != null)
            {
                Equip(partySlotIndex, GameContants.EquipmentType.RingSecond.Value, equipmentToEquip);
            }
        }
    }

    /// <summary>
    /// Fills the ring entries in three tiers and stops once both are taken. The first tier takes
    /// legendary rings with the most legendary bonuses, then the most enchanted ones; the second
    /// takes enchanted-only rings by count; the third takes plain rings shuffled by a new Guid per
    /// item. For example, with one legendary ring and both entries empty, the legendary ring goes
    /// first and the top enchanted ring goes second.
    /// </summary>
    private void AutoEquipRing(int partySlotIndex)
    {
        List<SavedEquipment> rings = GetEquipmentListBySubType(GameContants.EquipmentSubType.Ring.Value);

        List<SavedEquipment> legendaryRings = rings
                                            .Where(x => (x.legendaryStatBonuses.Count > 0) && !x.isEquiped)
                                            .OrderByDescending(x => x.legendaryStatBonuses.Count)
                                            .ThenByDescending(x => x.enchantedStatBonuses.Count)
                                            .Take(2)
                                            .ToList();

        AutoEquipRing(partySlotIndex, legendaryRings);


        if (AreRingsFullyEquiped(partySlotIndex)) {
            return;
        }

        List<SavedEquipment> enchantedRings = rings
                                            .FindAll(x => x.enchantedStatBonuses.Count > 0 && x.legendaryStatBonuses.Count == 0 && !x.isEquiped)
                                            .OrderByDescending(x => x.enchantedStatBonuses.Count)
                                            .Take(2)
                                            .ToList();

        AutoEquipRing(partySlotIndex, enchantedRings);


        if (AreRingsFullyEquiped(partySlotIndex)) {
            return;
        }

        List<SavedEquipment> normalRings = rings
                                            .FindAll(c => c.enchantedStatBonuses.Count == 0 && c.legendaryStatBonuses.Count == 0 && !c.isEquiped)
                                            .OrderBy(a => Guid.NewGuid())
                                            .ToList();

        AutoEquipRing(partySlotIndex, normalRings);

    }

    /// <summary>
    /// Uses at most two rings from the list. The first goes to the first ring entry if that is
    /// empty, otherwise to the second, and a second ring always goes to the second entry when the
    /// entries are not yet both filled.
    /// </summary>
    private void AutoEquipRing(int partySlotIndex, List<SavedEquipment> rings)
    {
       
        if(rings.Count > 0)
        {
            int currentEquip = partyMemberEquipments[partySlotIndex].equipments[GameContants.EquipmentType.RingFirst.Value];
            if(currentEquip == -1)
            {
                Equip(partySlotIndex, GameContants.EquipmentType.RingFirst.Value, rings[0]);
            }
            else
            {
                Equip(partySlotIndex, GameContants.EquipmentType.RingSecond.Value, rings[0]);
            }

            if (AreRingsFullyEquiped(partySlotIndex))
            {
                return;
            }

            if (rings.Count >= 2)
            {
                Equip(partySlotIndex, GameContants.EquipmentType.RingSecond.Value, rings[1]);
            }
        }

    }

    /// <summary>
    /// The third ring entry is not counted.
    /// </summary>
    private bool AreRingsFullyEquiped(int partySlotIndex)
    {
        int firstRingID = partyMemberEquipments[partySlotIndex].equipments[GameContants.EquipmentType.RingFirst.Value];
        int secondRingID = partyMemberEquipments[partySlotIndex].equipments[GameContants.EquipmentType.RingSecond.Value];

        return firstRingID != -1 && secondRingID != -1;
    }

    private bool IsEquipedWeapon(int partySlotIndex)
    {
        return partyMemberEquipments[partySlotIndex].equipments[GameContants.EquipmentType.Weapon.Value] != -1;
    }

    /// <summary>
    /// Takes the weapon subtype from the hero class and tries the tiers legendary, enchanted-only,
    /// then plain. Inside each tier the highest equipmentRank comes first, unlike for rings.
    /// Nothing is equipped if no weapon of that subtype is free.
    /// </summary>
    private void AutoEquipWeapon(int partySlotIndex, string heroClass)
    {
        string weaponType = GameContants.GetEquipmentTypeForHero(heroClass);
        List<SavedEquipment> weapons = GetEquipmentListBySubType(weaponType);

        List<SavedEquipment> legendaryWeapons = weapons
                                                .Where(x => (x.legendaryStatBonuses.Count > 0) && !x.isEquiped)
                                                .OrderByDescending(x => x.equipmentRank)
                                                .ThenByDescending(x => x.legendaryStatBonuses.Count)
                                                .ThenByDescending(x => x.enchantedStatBonuses.Count)
                                                .Take(1)
                                                .ToList();

        if(legendaryWeapons.Count > 0)
        {
            Equip(partySlotIndex, GameContants.EquipmentType.Weapon.Value, legendaryWeapons[0]);
            return;
        }

        List<SavedEquipment> enchantedWeapons = weapons
                                                .FindAll(x => x.enchantedStatBonuses.Count > 0 && x.legendaryStatBonuses.Count == 0 && !x.isEquiped)
                                                .OrderByDescending(x => x.equipmentRank)
                                                .ThenByDescending(x => x.enchantedStatBonuses.Count)
                                                .Take(1)
                                                .ToList();

        if(enchantedWeapons.Count > 0)
        {
            Equip(partySlotIndex, GameContants.EquipmentType.Weapon.Value, enchantedWeapons[0]);
            return;
        }

        List<SavedEquipment> normalWeapons = weapons
                                                .FindAll(c => c.enchantedStatBonuses.Count == 0 && c.legendaryStatBonuses.Count == 0 && !c.isEquiped)
                                                .OrderByDescending(a => a.equipmentRank)
                                                .Take(1)
                                                .ToList();

        if(normalWeapons.Count > 0)
        {
            Equip(partySlotIndex, GameContants.EquipmentType.Weapon.Value, normalWeapons[0]);
        }


    }

    /// <summary>
    /// Maps each equipment-type key to the id of the item it holds, with -1 meaning empty. The keys
    /// are fixed here, and the code above indexes them directly.
    /// </summary>
    public class PartyMemberEquipment
    {
        public Dictionary<string, int> equipments;
        public PartyMemberEquipment()
        {
            this.equipments = new Dictionary<string, int>()
            {
                { GameContants.EquipmentType.Weapon.Value, -1 },
                { GameContants.EquipmentType.RingFirst.Value, -1 },
                { GameContants.EquipmentType.RingSecond.Value, -1 },
                { GameContants.EquipmentType.RingThird.Value, -1 }
            };
        }
    }

    public class SavedStatBonus
    {
        public string key;
        public string value;

        public SavedStatBonus(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }

    /// <summary>
    /// id links the item to PartyMemberEquipment entries, and isEquiped mirrors whether one of them
    /// holds it.
    /// </summary>
    public class SavedEquipment
    {
        public int id;
        public string equipmentName;
        public string equipmentKey;
        public string equipmentType;
        public string equipmentSubType;
        public int equipmentRank;
        public bool isEquiped;
        /// <summary>
        /// Shard upgrades bought for the item; 0 in saves written before upgrades existed.
        /// </summary>
        public int upgradeLevel;

        public List<SavedStatBonus> enchantedStatBonuses;
        public List<SavedStatBonus> legendaryStatBonuses;

        /// <summary>
        /// Leaves the bonus lists null, while the methods above read their Count.
        /// </summary>
        public SavedEquipment()
        {

        }

        /// <summary>
        /// Leaves id and equipmentRank at 0.
        /// </summary>
        public SavedEquipment(string key, string type, string subType)
        {

            this.equipmentKey = key;
            this.equipmentType = type;
            this.equipmentSubType = subType;
            this.isEquiped = false;
            this.enchantedStatBonuses = new List<SavedStatBonus>();
            this.legendaryStatBonuses = new List<SavedStatBonus>();
        }

        /// <summary>
        /// Used by every insert path above; both bonus lists start empty.
        /// </summary>
        public SavedEquipment(int id, int rank, string key, string type, string subType)
        {
            this.id = id;
            this.equipmentRank = rank;
            this.equipmentKey = key;
            this.equipmentType = type;
            this.equipmentSubType = subType;
            this.isEquiped = false;
            this.enchantedStatBonuses = new List<SavedStatBonus>();
            this.legendaryStatBonuses = new List<SavedStatBonus>();
        }



    }
}
