/*
 * Declares text-effect enums for color blending, vertex layers and shader feature bits, plus a
 * per-character layout record.
 */
using UnityEngine;

namespace I2.SmartEdge
{
	public enum eColorBlend
	{
		Multiply,
		BlendRGB,
		BlendRGBA,
		Combine
	};

	public enum SEVerticesLayers
	{
		/// <summary>
		/// Layers run from 0 to 7, and length is 8, one more than the last, so it can size
		/// per-layer arrays.
		/// </summary>
		Original 				= 0,
		FloorReflection_Back 	= 1,
		Shadow 					= 2,
		Glow_Back 				= 3,
		Outline 				= 4,
		Face 					= 5,
		Glow_Front 				= 6,
		FloorReflection_Front 	= 7,

		length = 8,
	}

	internal enum eSEShaderFlag
	{
		/// <summary>
		/// Each shader feature is one bit, so flags combine: TEXTURES | BEVEL is 1 + 64 = 65.
		/// </summary>
		TEXTURES 		= 1 << 0,
		NORMAL_MAP  	= 1 << 1,
		ENVIRONMENT_MAP = 1 << 2,
		BORDER_UV 		= 1 << 3,
		MSDF 			= 1 << 4,
		MSDFA			= 1 << 5,
		BEVEL 			= 1 << 6,
		SUPER_SAMPLING	= 1 << 7,
		MULTI_MODES 	= 1 << 8,

		GLOW 			= 1 << 9,
		SHADOW 			= 1 << 10,
		INNER_SHADOW 	= 1 << 11,
	}

	#region Extras

	//--[ Useful Extras ]-------------------------------

	public enum eEffectRegion
	{
		RectTransform,
		Element,
		AllElements
	}


	// Stores information about each character in the text
	public struct SE_Character
	{
		/// <summary>
		/// Min and Max bound the character, and the i-prefixed fields index it within the text,
		/// line, word and paragraph.
		/// </summary>
		public Vector2	Min;
		public Vector2	Max;
		public char		Character;
		public float	BaselineY;
		public float	Height;
		public int		iCharacterInText;
		public int		iCharacterInLine;
		public int		iLine;
		public int		iWord;
		public int		iWordInLine;
		public int		iParagraph;
	}

	#endregion
}
