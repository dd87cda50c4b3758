// Stand-in for IUnified: the serialized base of the interface containers.
using System;
using UnityEngine;

namespace IUnifiedContainerBase
{
	/// <summary>
	/// Holds the engine object that a container's interface value is stored as (an interface cannot
	/// be serialized itself, the object that implements it can).
	/// </summary>
	[Serializable]
	public abstract class IUnifiedContainerBase
	{
		/// <summary>The object that implements the container's interface.</summary>
		[SerializeField] protected UnityEngine.Object ObjectField;
	}
}
