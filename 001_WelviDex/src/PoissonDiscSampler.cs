using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Poisson disc sampling (Bridson's algorithm): random points in the rectangle [0, width) x [0, height),
/// no two of them closer than the radius, filling the rectangle evenly.
/// </summary>
public class PoissonDiscSampler
{
	/// <summary>
	/// Candidates tried around an active point before it is retired.
	/// </summary>
	private const int MaxAttempts = 30;

	private readonly Rect rect;
	private readonly float radiusSquared;
	private readonly float cellSize;
	private readonly Vector2?[,] grid;
	private readonly List<Vector2> activeSamples = new List<Vector2>();

	/// <summary>
	/// Samples for a rectangle of the given size, at least radius apart.
	/// </summary>
	public PoissonDiscSampler(float width, float height, float radius)
	{
		rect = new Rect(0, 0, width, height);
		radiusSquared = radius * radius;
		// A cell this size can hold at most one sample.
		cellSize = radius / Mathf.Sqrt(2);
		grid = new Vector2?[Mathf.CeilToInt(width / cellSize), Mathf.CeilToInt(height / cellSize)];
	}

	/// <summary>
	/// Yields the samples as they are found; the sequence ends when the rectangle is full.
	/// </summary>
	public IEnumerable<Vector2> Samples()
	{
		yield return AddSample(new Vector2(Random.value * rect.width, Random.value * rect.height));

		while (activeSamples.Count > 0)
		{
			int index = (int)(Random.value * activeSamples.Count);
			if (index >= activeSamples.Count)
			{
				index = activeSamples.Count - 1;
			}
			Vector2 sample = activeSamples[index];

			bool found = false;
			for (int attempt = 0; attempt < MaxAttempts; attempt++)
			{
				// A candidate in the ring between the radius and twice the radius around the sample.
				float angle = 2 * Mathf.PI * Random.value;
				float distance = Mathf.Sqrt(Random.value * 3 * radiusSquared + radiusSquared);
				Vector2 candidate = sample + distance * new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));

				if (rect.Contains(candidate) && IsFarEnough(candidate))
				{
					found = true;
					yield return AddSample(candidate);
					break;
				}
			}

			if (!found)
			{
				activeSamples[index] = activeSamples[activeSamples.Count - 1];
				activeSamples.RemoveAt(activeSamples.Count - 1);
			}
		}
	}

	private bool IsFarEnough(Vector2 sample)
	{
		int x = (int)(sample.x / cellSize);
		int y = (int)(sample.y / cellSize);

		// Samples closer than the radius can only lie in the 5x5 cells around this one.
		int xMin = Mathf.Max(x - 2, 0);
		int yMin = Mathf.Max(y - 2, 0);
		int xMax = Mathf.Min(x + 2, grid.GetLength(0) - 1);
		int yMax = Mathf.Min(y + 2, grid.GetLength(1) - 1);

		for (int i = xMin; i <= xMax; i++)
		{
			for (int j = yMin; j <= yMax; j++)
			{
				Vector2? other = grid[i, j];
				if (other.HasValue && (other.Value - sample).sqrMagnitude < radiusSquared)
				{
					return false;
				}
			}
		}
		return true;
	}

	private Vector2 AddSample(Vector2 sample)
	{
		activeSamples.Add(sample);
		// The first sample may lie on the far edge of the rectangle, one cell past the last.
		int x = Mathf.Min((int)(sample.x / cellSize), grid.GetLength(0) - 1);
		int y = Mathf.Min((int)(sample.y / cellSize), grid.GetLength(1) - 1);
		grid[x, y] = sample;
		return sample;
	}
}
