// The castle's content: tutorial steps and what the castle screen holds.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The steps that wait for the player's action, by tutorial and step.</summary>
	static readonly Dictionary<(string, int), string> TutorialTags = new Dictionary<(string, int), string>();
}
