// Stand-in for the I2 Localization asset (I2.Loc): no language source ships, so a LocalizedString gives its term.
using System;

namespace I2.Loc
{
	/// <summary>A localization term; ToString gives the term itself (empty when none).</summary>
	[Serializable]
	public struct LocalizedString
	{
		public string mTerm;

		public LocalizedString(string term)
		{
			mTerm = term;
		}

		public override string ToString() => mTerm ?? string.Empty;

		public static implicit operator string(LocalizedString s) => s.ToString();
		public static implicit operator LocalizedString(string term) => new LocalizedString(term);
	}
}
