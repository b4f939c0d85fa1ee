using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour.
/// </summary>
public class ArtifactSinglePanel : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
