/*
 * Base of every full-screen state. It carries the shared top bar, and Start is the hook each
 * screen overrides or extends through base.Start().
 */
using UnityEngine;

public class GameScreen : MonoBehaviour
{
	public MainMenuTopPanel mainMenuTopPanel;

	protected virtual void Start()
	{
	}
}
