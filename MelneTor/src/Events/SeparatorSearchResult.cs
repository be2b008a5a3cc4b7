using System;

namespace MelneTor.Events
{
	/// <summary>
	/// Return object of DetermineSeparator method
	/// </summary>
	internal class SeparatorSearchResult
	{
		/// <summary>
		/// Length of the found separator [Count of its characters]
		/// </summary>
		public int SeparatorLength { get; set; }

		/// <summary>
		/// Found value of a separator
		/// </summary>
		public string Separator { get; set; }

		/// <summary>
		/// Affects the cut-off point of a barcode before the separator - it deletes even the separator - the need for this property already specifies expert to it,
		/// it should prevent from situations that attribut cuts off everything until the separator OR includes the separator too.
		/// </summary>
		public int SeparatorLocation { get; set; }

		/// <summary>
		/// One Instance Returning Object AmountLL_Separators
		/// </summary>
		/// <param name="separator">Separator that is searching (e.g. FNC1 -> GroupSeparator)</param>
		/// <param name="separatorLocation">Location of a specified Separator or its end/beginning (-1 and 1 is correct value - error - otherwise</param>
		/// <param name="separatorLength">Length of a separator</param>
		public SeparatorSearchResult(string separator, int separatorLocation, int separatorLength)
		{
			Separator = separator;
			SeparatorLocation = separatorLocation;
			SeparatorLength = separatorLength;
		}
	}
}
