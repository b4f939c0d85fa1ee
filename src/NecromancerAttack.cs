using UnityEngine;
using DG.Tweening;

/// <summary>
/// Has empty Unity callbacks only.
/// </summary>
public class NecromancerAttack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
