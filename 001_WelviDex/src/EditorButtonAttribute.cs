/*
 * Marker attribute that can only be applied to methods and carries no data.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class EditorButtonAttribute : PropertyAttribute
{
	public EditorButtonAttribute()
	{
	}
}
