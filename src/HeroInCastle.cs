/*
 * Empty MonoBehaviour: its Start and Update hooks do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class HeroInCastle : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
