// Stand-in for Dialoguer: the starting values of a set of dialogue variables in the dialogue data.
using System;
using System.Collections.Generic;
using DialoguerCore;

namespace DialoguerEditor
{
	/// <summary>
	/// The starting values of dialogue variables, one list per type; a variable is its index.
	/// </summary>
	[Serializable]
	public class DialogueEditorVariablesObject
	{
		public List<bool> booleans = new List<bool>();

		public List<float> floats = new List<float>();

		public List<string> strings = new List<string>();

		/// <summary>Fresh variables holding these values.</summary>
		internal DialoguerVariables ToVariables()
		{
			return new DialoguerVariables(
				new List<bool>(booleans ?? new List<bool>()),
				new List<float>(floats ?? new List<float>()),
				new List<string>(strings ?? new List<string>()));
		}
	}
}
