// Part of the engine stand-in (UnityEngine.SceneManagement): a loaded scene, by handle.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	/// <summary>
	/// A scene: its name and root objects.
	/// </summary>
	public struct Scene
	{
		private readonly int m_Handle;

		internal Scene(int handle)
		{
			m_Handle = handle;
		}

		internal SceneData Data
		{
			get { return SceneRegistry.ByHandle(m_Handle); }
		}

		public string name
		{
			get { return Data == null ? null : Data.name; }
		}

		public bool isLoaded
		{
			get { return Data != null && Data.isLoaded; }
		}

		public int rootCount
		{
			get { return Data == null ? 0 : Data.roots.Count; }
		}

		public bool IsValid()
		{
			return Data != null;
		}

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			GetRootGameObjects(roots);
			return roots.ToArray();
		}

		public void GetRootGameObjects(List<GameObject> rootGameObjects)
		{
			rootGameObjects.Clear();
			// A known but unloaded scene still lists its roots here, where Unity throws an
			// ArgumentException for a scene that is not loaded.
			if (Data != null)
			{
				foreach (GameObject go in Data.roots)
				{
					if (!go.destroyed)
					{
						rootGameObjects.Add(go);
					}
				}
			}
		}

		public static bool operator ==(Scene lhs, Scene rhs)
		{
			return lhs.m_Handle == rhs.m_Handle;
		}

		public static bool operator !=(Scene lhs, Scene rhs)
		{
			return lhs.m_Handle != rhs.m_Handle;
		}

		public override bool Equals(object other)
		{
			return other is Scene && ((Scene)other).m_Handle == m_Handle;
		}

		public override int GetHashCode()
		{
			return m_Handle;
		}
	}
}
