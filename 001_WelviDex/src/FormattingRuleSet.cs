/*
 * Asset holding the named formatting rules that DefaultFormatter looks up.
 */
using UnityEngine;

[CreateAssetMenu]
[System.Serializable]
public class FormattingRuleSet : ScriptableObject
{
	[SerializeField]
	private FormattingRuleCollection rules;


	public FormattingRuleCollection Rules
	{
		get
		{
			return rules;
		}
	}
}
