// Stand-in for Smart Localization: the handler of a change of language.
namespace SmartLocalization
{
	/// <summary>
	/// Called by <see cref="LanguageManager"/> once another language is loaded.
	/// </summary>
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
}
