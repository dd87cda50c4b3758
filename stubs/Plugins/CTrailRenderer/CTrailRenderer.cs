// Stand-in for the custom trail renderer: a trail that follows its object and fades over its lifetime.
using UnityEngine;

/// <summary>
/// A trail behind its object. Plain: it keeps its settings and draws nothing.
/// </summary>
public class CTrailRenderer : MonoBehaviour
{
	/// <summary>Whether the trail grows as its object moves.</summary>
	public bool emit = true;

	/// <summary>Seconds a point of the trail lasts before it fades out.</summary>
	public float lifeTime = 1f;
}
