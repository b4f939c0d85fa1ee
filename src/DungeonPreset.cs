// Skeleton: behaviour pending (issue 5).
using UnityEngine;

public class DungeonPreset : MonoBehaviour
{
}
