/*
 * Each frame, writes the native name of the loaded language, with its first letter capitalized,
 * into this object's Text component.
 */
using WelviDex.Extensions;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
	private UnityEngine.UI.Text Text { get; set; }
	
	public void Start()
	{
		Text = GetComponent<Text>();
	}
	
	public void Update()
	{
		// Skipped when there is no Text component or the culture lookup returns null.
		if (Text != null)
		{
			var cultureInfo = LanguageManager.Instance.GetCultureInfo(LanguageManager.Instance.LoadedLanguage);
			if(cultureInfo != null)
			{
                Text.text = cultureInfo.nativeName.FirstLetterToUpper();
            }
		}
	}
}
