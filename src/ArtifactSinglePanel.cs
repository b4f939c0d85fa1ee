/*
 * Component whose Start and Update are empty, so it does nothing at runtime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ArtifactSinglePanel : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
