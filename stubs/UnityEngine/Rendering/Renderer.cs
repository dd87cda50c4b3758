// Part of the engine stand-in (UnityEngine): Renderer — what makes an object visible: its materials
// (with the engine's per-renderer instance copies), property block, bounds and visibility; it draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The base of every renderer. Reading <see cref="material"/> or <see cref="materials"/> gives the
	/// renderer its own copies of its shared materials (once), which then are its shared materials too.
	/// </summary>
	public abstract class Renderer : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private Material[] m_Materials = new Material[0];
		[NonSerialized] private readonly List<Material> instances = new List<Material>();
		[NonSerialized] private PropertySheet block;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// ----- Materials -----

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}

				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		/// <summary>The renderer's own copy of its first material (made on first read).</summary>
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					return null;
				}

				return Instance(0);
			}
			set { sharedMaterial = value; }
		}

		/// <summary>The renderer's own copies of all its materials (made on first read).</summary>
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
				{
					Instance(i);
				}

				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		private Material Instance(int index)
		{
			Material shared = m_Materials[index];
			if (shared == null || instances.Contains(shared))
			{
				return shared;
			}

			Material copy = new Material(shared);
			copy.name = shared.name + " (Instance)";
			instances.Add(copy);
			m_Materials[index] = copy;
			return copy;
		}

		// ----- Property block -----

		/// <summary>Sets the values drawn over the materials' (null clears them).</summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			if (properties == null)
			{
				block = null;
				return;
			}

			block = new PropertySheet();
			block.CopyFrom(properties.sheet);
		}

		/// <summary>Fills <paramref name="dest"/> with the renderer's property block values.</summary>
		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			if (dest == null)
			{
				throw new ArgumentNullException("dest");
			}

			dest.Clear();
			if (block != null)
			{
				dest.sheet.CopyFrom(block);
			}
		}

		// ----- Bounds -----

		/// <summary>The world-space box around what the renderer draws (its local box carried by the transform).</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local;
				Transform t = transform;
				if (t == null)
				{
					return new Bounds();
				}

				if (!LocalBounds(out local))
				{
					return new Bounds(t.position, Vector3.zero);
				}

				return Transformed(t.localToWorldMatrix, local);
			}
		}

		/// <summary>The renderer's box in its own space, if it has one.</summary>
		internal virtual bool LocalBounds(out Bounds local)
		{
			local = new Bounds();
			return false;
		}

		/// <summary>The world box around the eight corners of a local box.</summary>
		internal static Bounds Transformed(Matrix4x4 m, Bounds local)
		{
			Vector3 c = local.center;
			Vector3 e = local.extents;
			Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
				world.Encapsulate(m.MultiplyPoint3x4(c + corner));
			}

			return world;
		}
	}
}
