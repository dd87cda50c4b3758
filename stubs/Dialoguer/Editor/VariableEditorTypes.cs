// Stand-in for Dialoguer: the scopes, types and operations of dialogue variables.
namespace DialoguerEditor
{
	/// <summary>The type of a dialogue variable.</summary>
	public enum VariableEditorTypes
	{
		Boolean,
		Float,
		String
	}

	/// <summary>Where a dialogue variable lives: the whole game (global) or one run of a dialogue (local).</summary>
	public enum VariableEditorScopes
	{
		Global,
		Local
	}

	/// <summary>How a set-variable phase changes its variable.</summary>
	public enum VariableEditorSetEquation
	{
		Equals,
		Add,
		Subtract,
		Multiply,
		Divide,
		Toggle
	}

	/// <summary>How a conditional phase compares its variable with its value.</summary>
	public enum VariableEditorGetEquation
	{
		Equals,
		NotEquals,
		EqualOrGreaterThan,
		EqualOrLessThan,
		GreaterThan,
		LessThan
	}
}
