// Stand-in for the "Rog" RPG framework (Rog, Rog.Framework): Attribute, a stat with a current and a maximum value,
// a percentage modifier on the maximum, limits, and a text form that Serialize and Deserialize agree on.
using System;
using System.Globalization;
using Rog.Framework;

namespace Rog.Framework
{
	/// <summary>How a value is written to or read from a save line.</summary>
	public enum LoadStyle
	{
		Text
	}
}

namespace Rog
{
	/// <summary>
	/// Current lies within [minimum, Max]. Percentage scales both (+50 gives 1.5 times the base values, as a buff),
	/// and Max is capped by the max limit (SetMaxLimit). Percentage is a sum, so adding p and later -p restores it.
	/// </summary>
	[Serializable]
	public class Attribute
	{
		float current;
		float max;
		float percentage;
		float minLimit;
		float maxLimit = float.MaxValue;

		float Factor => (100f + percentage) / 100f;
		public float Max => Math.Min(maxLimit, max * Factor);
		public float Current => Math.Max(minLimit, Math.Min(current * Factor, Max));
		public float Percentage => percentage;
		/// <summary>Current / Max, 0 when Max is 0 or less.</summary>
		public double Ratio => Max > 0f ? (double)Current / Max : 0.0;

		public void SetMaxLimit(float limit) => maxLimit = limit;

		public void Set(Attribute other)
		{
			current = other.current;
			max = other.max;
			percentage = other.percentage;
			minLimit = other.minLimit;
			maxLimit = other.maxLimit;
		}

		public void Set(float current, float max)
		{
			this.max = max;
			SetCurrent(current);
		}

		/// <summary>Adds to the current value (negative for damage), kept within [minimum, Max].</summary>
		public void Modify(float amount) => SetCurrent(Current + amount);

		/// <summary>Adds to the current and to the maximum: (10, 10) on 50/100 gives 60/110.</summary>
		public void Modify(float currentAmount, float maxAmount)
		{
			float before = Current;
			max += maxAmount;
			SetCurrent(before + currentAmount);
		}

		/// <summary>Adds to the maximum; the current value stays, lowered only if above the new Max.</summary>
		public void ModifyMax(float amount)
		{
			float before = Current;
			max += amount;
			SetCurrent(before);
		}

		/// <summary>Adds percentage points to the modifier.</summary>
		public void ModifyPercentage(float amount) => percentage += amount;

		public bool ReachedMin() => Current <= minLimit;

		/// <summary>Sum of current, maximum and percentage; the tighter limits of the two are kept.</summary>
		public static Attribute operator +(Attribute a, Attribute b)
		{
			var sum = new Attribute
			{
				max = a.max + b.max,
				percentage = a.percentage + b.percentage,
				minLimit = Math.Max(a.minLimit, b.minLimit),
				maxLimit = Math.Min(a.maxLimit, b.maxLimit)
			};
			sum.SetCurrent(a.Current + b.Current);
			return sum;
		}

		/// <summary>Three words, each followed by a space: current, maximum (both unscaled), percentage.</summary>
		public string Serialize(LoadStyle loadStyle) =>
			Write(current) + " " + Write(max) + " " + Write(percentage) + " ";

		public void Deserialize(LoadStyle loadStyle, string text)
		{
			string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			current = Read(words[0]);
			max = Read(words[1]);
			percentage = Read(words[2]);
		}

		static string Write(float value) => value.ToString("R", CultureInfo.InvariantCulture);
		static float Read(string word) => float.Parse(word, CultureInfo.InvariantCulture);

		void SetCurrent(float value)
		{
			value = Math.Max(minLimit, Math.Min(value, Max));
			current = Factor > 0f ? value / Factor : value;
		}

		public override string ToString() => Current + "/" + Max;
	}
}
