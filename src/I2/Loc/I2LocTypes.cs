/*
 * Declares localization contracts for parameter lookup and bundle loading, a translation request
 * record, and a language flag.
 */
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue(string Param);
	}

	public interface IResourceManager_Bundles
	{
		T LoadFromBundle<T>(string path) where T : UnityEngine.Object;
	}

	public struct TranslationRequest
	{
		public string Term;
		public string Text;
		public string LanguageCode;
		/// <summary>
		/// One request can name several target language codes and carries a results array.
		/// </summary>
		public string[] TargetLanguagesCode;
		public string[] Results;
	}

	public enum eLanguageDataFlags
	{
		DISABLED = 1,
	}
}
