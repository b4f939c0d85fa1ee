/*
 * Rune shop overlay. Its close button resumes gameplay and deactivates it, and each activation
 * refreshes every rune shop item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : MonoBehaviour
{
    public Button closeButton;

    public RuneShopPanel runeShopPanel;

    private void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            GameplayManager.Instance.SetPause(false);
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        Debug.Log("ShopScreen onEnable");
        // Runs on every activation, so the items reflect the current state.
        runeShopPanel.UpdateAllRuneShopItems();
    }
}
