using UnityEngine;

/// <summary>
/// Screen with no behavior of its own beyond the GameScreen base.
/// </summary>
public class HeroCreationScreen : GameScreen
{
	void Start()
	{
	}
}
