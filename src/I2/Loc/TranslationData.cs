/*
 * Declares localization enums: plural categories, translation flags stored in a byte, language
 * flag bits 1, 2 and 4, and spreadsheet update modes.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	public enum ePluralType
	{
		Zero,
		One,
		Two,
		Few,
		Many,
		Plural
	}

	/// <summary>
	/// Normal and AutoTranslated are separate bits, so a stored byte of 3 has both set.
	/// </summary>
	[Flags]
	public enum TranslationFlag: byte
    {
		Normal = 1,
		AutoTranslated = 2,
	}

	public enum eLanguageDataFlags
	{
		DISABLED		= 1,
		KEEP_LOADED		= 2,
		NOT_LOADED		= 4,
	}

    public enum eSpreadsheetUpdateMode
    {
        None = 0,
        Replace = 1,
        Merge = 2,
        AddNewTerms = 3
    }

}
