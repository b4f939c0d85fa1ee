/*
 * Keeps one saved equipment preset per hero class, each a map from slot name (weapon, three rings)
 * to an equipment ID. FirstInit and ToTheNextUniverse build entries for ten classes with every
 * slot set to -1. SaveEquipmentForHero replaces a class's entry, then calls GameDataManager's
 * SaveEquipmentPreset. Lookups read entries back by class and slot, and InitThirdRing sets the
 * third-ring slot to -1 on every entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavedEquipmentPreset
{
    /// <summary>
    /// Stays null after the parameterless constructor until FirstInit or ToTheNextUniverse assigns
    /// it, so lookups before then fail.
    /// </summary>
    public Dictionary<string, SavedEquipmentForHero> savedEquipmentForHeroes;

    public SavedEquipmentPreset() { }

    public void FirstInit()
    {
        savedEquipmentForHeroes = new Dictionary<string, SavedEquipmentForHero>(){
            {GameContants.HeroClass.Knight.Value, new SavedEquipmentForHero(GameContants.HeroClass.Knight.Value)},
            {GameContants.HeroClass.Thief.Value, new SavedEquipmentForHero(GameContants.HeroClass.Thief.Value)},
            {GameContants.HeroClass.Priest.Value, new SavedEquipmentForHero(GameContants.HeroClass.Priest.Value)},
            {GameContants.HeroClass.Archer.Value, new SavedEquipmentForHero(GameContants.HeroClass.Archer.Value)},
            {GameContants.HeroClass.Wizard.Value, new SavedEquipmentForHero(GameContants.HeroClass.Wizard.Value)},
            {GameContants.HeroClass.Barbarian.Value, new SavedEquipmentForHero(GameContants.HeroClass.Barbarian.Value)},
            {GameContants.HeroClass.Druid.Value, new SavedEquipmentForHero(GameContants.HeroClass.Druid.Value)},
            {GameContants.HeroClass.Paladin.Value, new SavedEquipmentForHero(GameContants.HeroClass.Paladin.Value)},
            {GameContants.HeroClass.Templar.Value, new SavedEquipmentForHero(GameContants.HeroClass.Templar.Value)},
            {GameContants.HeroClass.Necromancer.Value, new SavedEquipmentForHero(GameContants.HeroClass.Necromancer.Value)},
        };
    }

    /// <summary>
    /// Stores the caller's dictionary itself, not a copy, so later changes to it change the preset.
    /// An unknown class key is added, not rejected.
    /// </summary>
    public void SaveEquipmentForHero(string heroClass, Dictionary<string, int> equipments)
    {
        SavedEquipmentForHero savedEquipmentForHero = new SavedEquipmentForHero(heroClass, equipments);
        savedEquipmentForHeroes[heroClass] = savedEquipmentForHero;
        GameDataManager.Instance.SaveEquipmentPreset();
    }

    /// <summary>
    /// Throws KeyNotFoundException for a class that has no entry.
    /// </summary>
    public SavedEquipmentForHero GetSaveEquipmentForHero(string heroClass)
    {
        return savedEquipmentForHeroes[heroClass];
    }

    /// <summary>
    /// Rebuilds the same ten default entries as FirstInit, discarding all saved presets, and does
    /// not call the save method itself.
    /// </summary>
    public void ToTheNextUniverse()
    {
        savedEquipmentForHeroes = new Dictionary<string, SavedEquipmentForHero>(){
            {GameContants.HeroClass.Knight.Value, new SavedEquipmentForHero(GameContants.HeroClass.Knight.Value)},
            {GameContants.HeroClass.Thief.Value, new SavedEquipmentForHero(GameContants.HeroClass.Thief.Value)},
            {GameContants.HeroClass.Priest.Value, new SavedEquipmentForHero(GameContants.HeroClass.Priest.Value)},
            {GameContants.HeroClass.Archer.Value, new SavedEquipmentForHero(GameContants.HeroClass.Archer.Value)},
            {GameContants.HeroClass.Wizard.Value, new SavedEquipmentForHero(GameContants.HeroClass.Wizard.Value)},
            {GameContants.HeroClass.Barbarian.Value, new SavedEquipmentForHero(GameContants.HeroClass.Barbarian.Value)},
            {GameContants.HeroClass.Druid.Value, new SavedEquipmentForHero(GameContants.HeroClass.Druid.Value)},
            {GameContants.HeroClass.Paladin.Value, new SavedEquipmentForHero(GameContants.HeroClass.Paladin.Value)},
            {GameContants.HeroClass.Templar.Value, new SavedEquipmentForHero(GameContants.HeroClass.Templar.Value)},
            {GameContants.HeroClass.Necromancer.Value, new SavedEquipmentForHero(GameContants.HeroClass.Necromancer.Value)},
        };
    }

    /// <summary>
    /// The indexer write adds RingThird where an entry lacks it and overwrites any saved third-ring
    /// ID with -1. Only inner dictionaries change, so enumerating the outer map stays valid.
    /// </summary>
    public void InitThirdRing()
    {
        foreach (var savedEquipmentForHero in savedEquipmentForHeroes)
        {
            Debug.Log("add third ring: " + savedEquipmentForHero.Key);
            savedEquipmentForHero.Value.equipments[GameContants.EquipmentType.RingThird.Value] = -1;
        }
    }

    public class SavedEquipmentForHero
    {
        public string heroClass;
        public Dictionary<string, int> equipments;

        public SavedEquipmentForHero() { }

        public SavedEquipmentForHero(string heroClass, Dictionary<string, int> equipments)
        {
            this.heroClass = heroClass;
            this.equipments = equipments;
        }

        public SavedEquipmentForHero(string heroClass)
        {
            this.heroClass = heroClass;
            equipments = new Dictionary<string, int>(){
                {GameContants.EquipmentType.Weapon.Value, -1},
                {GameContants.EquipmentType.RingFirst.Value, -1},
                {GameContants.EquipmentType.RingSecond.Value, -1},
                {GameContants.EquipmentType.RingThird.Value, -1},
            };
        }

        /// <summary>
        /// Throws KeyNotFoundException when the slot name is not a key.
        /// </summary>
        public int GetEquipmentID(string equipmentType)
        {
            return equipments[equipmentType];
        }
    }
}
