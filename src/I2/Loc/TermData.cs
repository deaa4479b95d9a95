/*
 * Declares term content types, auto-translation flags, and plural and input tags.
 */
using System;

namespace I2.Loc
{
	public enum eTermType
	{
		Text			= 0,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,
		Object,
	}

	public enum TranslationFlag : byte
	{
		AutoTranslated_Normal	= 0x01,
		AutoTranslated_Touch	= 0x02,
		/// <summary>
		/// 0xFF sets every bit, so it includes both Normal (1) and Touch (2).
		/// </summary>
		AutoTranslated_All		= 0xFF,
	};

	public enum eTransTag_Input : int
	{
		Any,
		PC,
		Touch,
	}

	public enum eTransTag_Plural : int
	{
		Any,
		Zero,
		One,
		Many,
	};
}
