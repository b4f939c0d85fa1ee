// Stand-in for the I2 Localization asset (I2.Loc): the language source is Resources/localization.json (term -> English
// text), which holds the texts that carry a value; any other LocalizedString gives its term.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>A localization term; ToString gives its text from the language source, else the term itself (empty when none).</summary>
	[Serializable]
	public struct LocalizedString
	{
		static readonly Dictionary<string, string> texts =
			JsonSerializer.Deserialize<Dictionary<string, string>>(((TextAsset)Resources.Load("localization")).text);

		public string mTerm;

		public LocalizedString(string term)
		{
			mTerm = term;
		}

		public override string ToString() => mTerm != null && texts.TryGetValue(mTerm, out string text) ? text : mTerm ?? string.Empty;

		public static implicit operator string(LocalizedString s) => s.ToString();
		public static implicit operator LocalizedString(string term) => new LocalizedString(term);
	}
}
