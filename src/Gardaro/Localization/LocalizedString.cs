/*
 * A serializable pair of a localization term and a text, held as public fields.
 */
using System;

namespace Gardaro.Localization
{
	[Serializable]
	public class LocalizedString
	{
		public string term;
		public string text;
	}
}
