// Part of the engine stand-in (UnityEngine): LineRenderer — a line through points (points, widths and
// colours kept; nothing is drawn).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Draws a line through a list of points, in world space or the object's space.
	/// </summary>
	public sealed class LineRenderer : Renderer
	{
		[SerializeField] private Vector3[] m_Positions = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };

		/// <summary>How many points the line has; growing keeps the points there are and adds zero points.</summary>
		public int positionCount
		{
			get { return m_Positions.Length; }
			set
			{
				Vector3[] resized = new Vector3[Math.Max(0, value)];
				Array.Copy(m_Positions, resized, Math.Min(m_Positions.Length, resized.Length));
				m_Positions = resized;
			}
		}

		/// <summary>The old way to set <see cref="positionCount"/>.</summary>
		public void SetVertexCount(int count)
		{
			positionCount = count;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}

			m_Positions[index] = position;
		}
	}
}
