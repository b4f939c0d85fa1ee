/*
 * Opens a detail view for one rune slot. It looks up the rune's prefab from the saved rune type,
 * shows the prefab's icon, name, description and value, and routes the equip button to the
 * caller's callback before hiding itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuneDetailPanel : MonoBehaviour
{
    public Text runeNameText;
    public Image runeImage;
    public Text statText;
    public Button closeButton;
    public Button equipButton;
    public Button sellButton;

    SavedInventorySlot<SavedRune> slot;
    IRuneDetailPanel callback;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetRuneData(SavedInventorySlot<SavedRune> slot, IRuneDetailPanel callback) {
        gameObject.SetActive(true);
        this.slot = slot;
        SavedRune savedRune = slot.savedItem;
        GameContants.RUNE_TYPE runeType = GameContants.GetRuneTypeEnum(savedRune.runeType);

        RunePrefab prefab = RunePrefabManager.Instance.GetRunePrefab(runeType);
        // Init is called before the prefab's icon, name and value are read.
        prefab.Init();

        runeImage.sprite = prefab.icon;
        runeNameText.text = prefab.fullName;

        statText.text = prefab.description + "\n" + prefab.GetValue();

        // Listeners are replaced on each call, so one click reports only the latest slot to the
        // latest callback.
        equipButton.onClick.RemoveAllListeners();
        equipButton.onClick.AddListener(() => {
            callback.OnEquipRune(this.slot);
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Implemented by the caller to receive the slot chosen for equipping.
    /// </summary>
    public interface IRuneDetailPanel {
        void OnEquipRune(SavedInventorySlot<SavedRune> fromSlot);
    }
}
