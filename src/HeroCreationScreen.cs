/*
 * Screen type with no behavior beyond its GameScreen base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HeroCreationScreen : GameScreen {
	void Start () {
	}
}
