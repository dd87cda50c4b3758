/*
 * Replaces bracket tag pairs such as [name]...[/name] with the rich-text strings of the
 * FormattingRule registered under that name. Enabled starts false, so text passes through
 * unchanged until it is set.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class DefaultFormatter : IFormatter
{
	/// <summary>
	/// Group 1 captures a name without brackets or slashes, and group 2 captures a slash followed
	/// by the same name through the backreference.
	/// </summary>
	private const string FIND_TAG_PAIR = "[\\[]([^\\[\\]\\/]+)[\\]](?s:.?|.+?)[\\[]([\\/]\\1)[\\]]";

	private FormattingRuleSet ruleSet;


	public DefaultFormatter (FormattingRuleSet ruleSet)
	{
		this.ruleSet = ruleSet;
	}


	public bool Enabled { get; set; }


	public string Format (string text)
	{
		if (ruleSet == null || !Enabled)
		{
			return text;
		}

		MatchCollection matches = Regex.Matches (text, FIND_TAG_PAIR, RegexOptions.CultureInvariant);

		for (var i = 0; i < matches.Count; i++)
		{
			var match = matches [i];

			if (match.Groups.Count < 3)
			{
				continue;
			}

			var rule = match.Groups [1].Value;
			FormattingRule formattingRule;

			if (!string.IsNullOrEmpty (rule) && ruleSet.Rules.TryGetValue (rule, out formattingRule))
			{
				var tag = formattingRule.AsTag ();

				var opening = "[" + match.Groups [1].Value + "]";
				var closing = "[" + match.Groups [2].Value + "]";

				// Every occurrence in the whole text is replaced. For "[warn]a[/warn]
				// [warn]b[/warn]", the first match converts both pairs and the second finds
				// nothing left to replace.
				text = text.Replace (opening, tag.Opening).Replace (closing, tag.Closing);
			}
		}

		return text;
	}
}
