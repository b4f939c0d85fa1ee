// Skeleton: behaviour pending (issue 4).
using UnityEngine;

public class WarpGate : MonoBehaviour
{
	public void RefreshWarp()
	{
	}
}
