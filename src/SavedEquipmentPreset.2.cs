using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one equipment preset per hero class, keyed by the class value string.
/// </summary>
public class SavedEquipmentPreset
{
    public class SavedEquipmentForHero
    {
        public string heroClass;
        /// <summary>
        /// Maps an equipment slot type to an item id, where -1 means the slot is empty.
        /// </summary>
        public Dictionary<string, int> equipments;

        /// <summary>
        /// This parameterless constructor leaves equipments null, so the caller must fill it before
        /// GetEquipmentID is used.
        /// </summary>
        public SavedEquipmentForHero() { }

        /// <summary>
        /// This stores the given dictionary as it stands; its keys decide which slot lookups will
        /// succeed.
        /// </summary>
        public SavedEquipmentForHero(string heroClass, Dictionary<string, int> equipments)
        {
            this.heroClass = heroClass;
            this.equipments = equipments;
        }

        /// <summary>
        /// A new preset starts with the weapon and both ring slots set to -1, so every slot lookup
        /// finds a key.
        /// </summary>
        public SavedEquipmentForHero(string heroClass)
        {
            this.heroClass = heroClass;
            this.equipments = new Dictionary<string, int>
            {
                {GameContants.EquipmentType.Weapon.Value, -1},
                {GameContants.EquipmentType.RingFirst.Value, -1},
                {GameContants.EquipmentType.RingSecond.Value, -1}
            };
        }

        /// <summary>
        /// An indexer lookup, so a slot type missing from the map throws KeyNotFoundException.
        /// </summary>
        public int GetEquipmentID(string equipmentType)
        {
            return equipments[equipmentType];
        }
    }

    public Dictionary<string, SavedEquipmentForHero> savedEquipmentForHeroes;

    /// <summary>
    /// Fills all ten classes with empty presets; each class gets its own dictionary, so edits to
    /// one class never touch another.
    /// </summary>
    public void FirstInit()
    {
        savedEquipmentForHeroes = new Dictionary<string, SavedEquipmentForHero>
        {
            {GameContants.HeroClass.Knight.Value, new SavedEquipmentForHero(GameContants.HeroClass.Knight.Value)},
            {GameContants.HeroClass.Thief.Value, new SavedEquipmentForHero(GameContants.HeroClass.Thief.Value)},
            {GameContants.HeroClass.Priest.Value, new SavedEquipmentForHero(GameContants.HeroClass.Priest.Value)},
            {GameContants.HeroClass.Archer.Value, new SavedEquipmentForHero(GameContants.HeroClass.Archer.Value)},
            {GameContants.HeroClass.Wizard.Value, new SavedEquipmentForHero(GameContants.HeroClass.Wizard.Value)},
            {
                GameContants.HeroClass.Barbarian.Value,
                new SavedEquipmentForHero(GameContants.HeroClass.Barbarian.Value)
            },
            {GameContants.HeroClass.Druid.Value, new SavedEquipmentForHero(GameContants.HeroClass.Druid.Value)},
            {GameContants.HeroClass.Paladin.Value, new SavedEquipmentForHero(GameContants.HeroClass.Paladin.Value)},
            {GameContants.HeroClass.Templar.Value, new SavedEquipmentForHero(GameContants.HeroClass.Templar.Value)},
            {
                GameContants.HeroClass.Necromancer.Value,
                new SavedEquipmentForHero(GameContants.HeroClass.Necromancer.Value)
            }
        };
    }

    /// <summary>
    /// Replaces any existing entry for the class, or adds one for an unknown class, then persists
    /// the presets straight away.
    /// </summary>
    public void SaveEquipmentForHero(string heroClass, Dictionary<string, int> equipments)
    {
        SavedEquipmentForHero preset = new SavedEquipmentForHero(heroClass, equipments);
        savedEquipmentForHeroes[heroClass] = preset;
        // The dictionary is updated before saving, so the save writes the new preset.
        GameDataManager.Instance.SaveEquipmentPreset();
    }

    /// <summary>
    /// An unknown class key throws KeyNotFoundException rather than returning null.
    /// </summary>
    public SavedEquipmentForHero GetSaveEquipmentForHero(string heroClass)
    {
        return savedEquipmentForHeroes[heroClass];
    }

    /// <summary>
    /// A new run drops every saved preset and rebuilds the same ten empty entries as FirstInit, so
    /// the two lists must stay in step.
    /// </summary>
    public void ToTheNextUniverse()
    {
        savedEquipmentForHeroes = new Dictionary<string, SavedEquipmentForHero>
        {
            {GameContants.HeroClass.Knight.Value, new SavedEquipmentForHero(GameContants.HeroClass.Knight.Value)},
            {GameContants.HeroClass.Thief.Value, new SavedEquipmentForHero(GameContants.HeroClass.Thief.Value)},
            {GameContants.HeroClass.Priest.Value, new SavedEquipmentForHero(GameContants.HeroClass.Priest.Value)},
            {GameContants.HeroClass.Archer.Value, new SavedEquipmentForHero(GameContants.HeroClass.Archer.Value)},
            {GameContants.HeroClass.Wizard.Value, new SavedEquipmentForHero(GameContants.HeroClass.Wizard.Value)},
            {
                GameContants.HeroClass.Barbarian.Value,
                new SavedEquipmentForHero(GameContants.HeroClass.Barbarian.Value)
            },
            {GameContants.HeroClass.Druid.Value, new SavedEquipmentForHero(GameContants.HeroClass.Druid.Value)},
            {GameContants.HeroClass.Paladin.Value, new SavedEquipmentForHero(GameContants.HeroClass.Paladin.Value)},
            {GameContants.HeroClass.Templar.Value, new SavedEquipmentForHero(GameContants.HeroClass.Templar.Value)},
            {
                GameContants.HeroClass.Necromancer.Value,
                new SavedEquipmentForHero(GameContants.HeroClass.Necromancer.Value)
            }
        };
    }
}
