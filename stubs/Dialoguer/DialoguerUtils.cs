// Stand-in for Dialoguer: fills dialogue variables into text.
using System.Globalization;
using System.Text.RegularExpressions;
using DialoguerCore;

/// <summary>
/// Helpers for dialogue text.
/// </summary>
public static class DialoguerUtils
{
	/// <summary>
	/// A variable in text: scope (g global, l local) and type (b boolean, f float, s string) name the
	/// tag, its content the variable's index, e.g. <c>&lt;gs&gt;0&lt;/gs&gt;</c>.
	/// </summary>
	private static readonly Regex variableTag = new Regex(
		"<(" + PhaseVarSubStrings.GLOBAL + "|" + PhaseVarSubStrings.LOCAL + ")(" + PhaseVarSubStrings.BOOLEAN + "|" +
		PhaseVarSubStrings.FLOAT + "|" + PhaseVarSubStrings.STRING + ")>([0-9]+)</\\1\\2>");

	/// <summary>
	/// Replaces each variable tag with the variable's value: globals from the dialogue data, locals from
	/// the running dialogue. A tag naming no variable stays as it is.
	/// </summary>
	public static string insertTextPhaseStringVariables(string input)
	{
		if (string.IsNullOrEmpty(input))
		{
			return input;
		}

		return variableTag.Replace(input, match =>
		{
			DialoguerVariables variables = match.Groups[1].Value == PhaseVarSubStrings.GLOBAL
				? DialoguerDataManager.globalVariables
				: DialoguerDialogueManager.localVariables;
			int index = int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
			string value = ValueOf(variables, match.Groups[2].Value, index);
			return value ?? match.Value;
		});
	}

	private static string ValueOf(DialoguerVariables variables, string type, int index)
	{
		if (variables == null)
		{
			return null;
		}

		if (type == PhaseVarSubStrings.BOOLEAN)
		{
			return index < variables.booleans.Count ? variables.booleans[index].ToString() : null;
		}

		if (type == PhaseVarSubStrings.FLOAT)
		{
			return index < variables.floats.Count ? variables.floats[index].ToString(CultureInfo.InvariantCulture) : null;
		}

		return index < variables.strings.Count ? variables.strings[index] : null;
	}
}
