// Stand-in for the Unity UI Extensions package (UnityEngine.UI.Extensions): only the HorizontalScrollSnap component
// type is referenced, as a field of ChestPanel.
namespace UnityEngine.UI.Extensions
{
	/// <summary>Snapping horizontal scroll view; the game uses none of its members.</summary>
	public class HorizontalScrollSnap : MonoBehaviour
	{
	}
}
