/// <summary>
/// Serializable collection of FormattingRule values keyed by rule name, for tag lookups.
/// </summary>
[System.Serializable]
public class FormattingRuleCollection : SerializableSortedList<string, FormattingRule>
{
}
