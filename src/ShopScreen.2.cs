using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rune shop overlay. Closing it unpauses gameplay.
/// </summary>
public class ShopScreen : MonoBehaviour
{
    public Button closeButton;
    public RuneShopPanel runeShopPanel;

    private void Start()
    {
        closeButton.onClick.AddListener(() => {
            GameplayManager.Instance.SetPause(false);
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        Debug.Log("ShopScreen onEnable");
        // Rune items refresh on every enable so prices reflect current gold.
        runeShopPanel.UpdateAllRuneShopItems();
    }
}
