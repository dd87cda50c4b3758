// Stand-in for Smart Localization: the description of one language (culture).
using System;

namespace SmartLocalization
{
	/// <summary>
	/// One language: its code ("en", "zh-CHS" ...), its English and native names and its direction.
	/// </summary>
	[Serializable]
	public class SmartCultureInfo
	{
		public string languageCode;

		public string englishName;

		public string nativeName;

		public bool isRightToLeft;

		public SmartCultureInfo()
		{
		}

		public SmartCultureInfo(string languageCode, string englishName, string nativeName, bool isRightToLeft)
		{
			this.languageCode = languageCode;
			this.englishName = englishName;
			this.nativeName = nativeName;
			this.isRightToLeft = isRightToLeft;
		}

		public override string ToString()
		{
			return languageCode + " (" + englishName + ")";
		}
	}
}
