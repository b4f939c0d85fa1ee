/*
 * Opens the party screen's merchant panel when this object's collider is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Merchant : MonoBehaviour
{
    private void OnMouseOver()
    {
        // OnMouseOver runs every frame while hovered, so GetMouseButtonDown limits it to the frame
        // of the press, and the pointer check ignores clicks that land on UI.
        if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0))
        {
            Debug.Log("touch: " + this.gameObject.name);
            GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowMerchantPanel();
        }
    }
}
