// Stand-in for Dialoguer: a phase that branches on a dialogue variable.
using System.Collections.Generic;
using System.Globalization;
using DialoguerEditor;
using UnityEngine;

namespace DialoguerCore
{
	/// <summary>
	/// Compares a global or local variable (by index) with its value and goes on through its first out
	/// when the comparison holds, through its second otherwise. Booleans and strings compare with Equals
	/// or NotEquals, floats with any comparison.
	/// </summary>
	public class ConditionalPhase : AbstractDialoguePhase
	{
		public readonly VariableEditorScopes scope;

		public readonly VariableEditorTypes type;

		public readonly int variableId;

		public readonly VariableEditorGetEquation equation;

		public readonly string value;

		public ConditionalPhase(VariableEditorScopes scope, VariableEditorTypes type, int variableId,
			VariableEditorGetEquation equation, string value, List<int> outs)
			: base(outs)
		{
			this.scope = scope;
			this.type = type;
			this.variableId = variableId;
			this.equation = equation;
			this.value = value;
		}

		protected override void onStart()
		{
			DialoguerVariables variables = scope == VariableEditorScopes.Global ? DialoguerDataManager.globalVariables : localVariables;
			bool holds;
			if (!Evaluate(variables, out holds))
			{
				Debug.LogWarning("Dialoguer: cannot compare " + scope + " " + type + " variable " + variableId + " (" + equation + " " + value + ").");
			}

			Continue(holds ? 0 : 1);
		}

		private bool Evaluate(DialoguerVariables variables, out bool holds)
		{
			holds = false;
			if (variables == null || variableId < 0)
			{
				return false;
			}

			switch (type)
			{
				case VariableEditorTypes.Boolean:
					bool flag;
					if (variableId >= variables.booleans.Count || !bool.TryParse(value, out flag))
					{
						return false;
					}

					return Equality(variables.booleans[variableId] == flag, out holds);

				case VariableEditorTypes.Float:
					float number;
					if (variableId >= variables.floats.Count ||
						!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					{
						return false;
					}

					float current = variables.floats[variableId];
					switch (equation)
					{
						case VariableEditorGetEquation.Equals:
							holds = current == number;
							break;
						case VariableEditorGetEquation.NotEquals:
							holds = current != number;
							break;
						case VariableEditorGetEquation.EqualOrGreaterThan:
							holds = current >= number;
							break;
						case VariableEditorGetEquation.EqualOrLessThan:
							holds = current <= number;
							break;
						case VariableEditorGetEquation.GreaterThan:
							holds = current > number;
							break;
						case VariableEditorGetEquation.LessThan:
							holds = current < number;
							break;
					}

					return true;

				default:
					if (variableId >= variables.strings.Count)
					{
						return false;
					}

					return Equality(variables.strings[variableId] == value, out holds);
			}
		}

		private bool Equality(bool equal, out bool holds)
		{
			holds = false;
			if (equation == VariableEditorGetEquation.Equals)
			{
				holds = equal;
				return true;
			}

			if (equation == VariableEditorGetEquation.NotEquals)
			{
				holds = !equal;
				return true;
			}

			return false;
		}

		public override string ToString()
		{
			return "Conditional Phase\n" + scope + " " + type + " " + variableId + " " + equation + " " + value + "\n";
		}
	}
}
