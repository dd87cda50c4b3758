using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding baked foliage placements loaded by FoliageQuadTree at Start.
/// </summary>
public class FoliageQuadTreeInformation : ScriptableObject
{
	/// <summary>
	/// The foliage objects.
	/// </summary>
	[SerializeField]
	public List<FoliageObject> foliages;

}
