// Stand-in for Dialoguer: a phase that sets a dialogue variable.
using System.Collections.Generic;
using System.Globalization;
using DialoguerEditor;
using UnityEngine;

namespace DialoguerCore
{
	/// <summary>
	/// Sets a global or local variable (by index) from its value, then goes on through its first out.
	/// Booleans take Equals or Toggle; floats Equals, Add, Subtract, Multiply, Divide; strings Equals
	/// or Add (appends).
	/// </summary>
	public class SetVariablePhase : AbstractDialoguePhase
	{
		public readonly VariableEditorScopes scope;

		public readonly VariableEditorTypes type;

		public readonly int variableId;

		public readonly VariableEditorSetEquation equation;

		public readonly string value;

		public SetVariablePhase(VariableEditorScopes scope, VariableEditorTypes type, int variableId,
			VariableEditorSetEquation equation, string value, List<int> outs)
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
			if (!Set(variables))
			{
				Debug.LogWarning("Dialoguer: cannot set " + scope + " " + type + " variable " + variableId + " (" + equation + " " + value + ").");
			}

			Continue(0);
		}

		private bool Set(DialoguerVariables variables)
		{
			if (variables == null || variableId < 0)
			{
				return false;
			}

			switch (type)
			{
				case VariableEditorTypes.Boolean:
					if (variableId >= variables.booleans.Count)
					{
						return false;
					}

					if (equation == VariableEditorSetEquation.Toggle)
					{
						variables.booleans[variableId] = !variables.booleans[variableId];
						return true;
					}

					bool flag;
					if (equation != VariableEditorSetEquation.Equals || !bool.TryParse(value, out flag))
					{
						return false;
					}

					variables.booleans[variableId] = flag;
					return true;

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
						case VariableEditorSetEquation.Equals:
							current = number;
							break;
						case VariableEditorSetEquation.Add:
							current += number;
							break;
						case VariableEditorSetEquation.Subtract:
							current -= number;
							break;
						case VariableEditorSetEquation.Multiply:
							current *= number;
							break;
						case VariableEditorSetEquation.Divide:
							current /= number;
							break;
						default:
							return false;
					}

					variables.floats[variableId] = current;
					return true;

				default:
					if (variableId >= variables.strings.Count)
					{
						return false;
					}

					if (equation == VariableEditorSetEquation.Equals)
					{
						variables.strings[variableId] = value;
						return true;
					}

					if (equation == VariableEditorSetEquation.Add)
					{
						variables.strings[variableId] += value;
						return true;
					}

					return false;
			}
		}

		public override string ToString()
		{
			return "Set Variable Phase\n" + scope + " " + type + " " + variableId + " " + equation + " " + value + "\n";
		}
	}
}
