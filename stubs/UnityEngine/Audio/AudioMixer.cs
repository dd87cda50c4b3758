// Part of the engine stand-in (UnityEngine): UnityEngine.Audio — AudioMixer, the asset that routes and mixes the
// sources. It mixes nothing: it holds its snapshots, its group tree and a table of its exposed
// parameters, so what is set is read back (the host makes mixers through EngineHost.CreateAudioMixer).
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	/// <summary>
	/// A mixer: named snapshots (one of them current), groups found by path, and exposed parameters
	/// with their values.
	/// </summary>
	public class AudioMixer : Object
	{
		private List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();
		private List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
		private List<string> m_ParameterNames = new List<string>();
		private List<float> m_ParameterDefaults = new List<float>();

		[NonSerialized] private readonly Dictionary<string, float> overrides = new Dictionary<string, float>();
		[NonSerialized] private AudioMixerSnapshot current;

		internal AudioMixer()
		{
		}

		/// <summary>The snapshot with that name, or null.</summary>
		public AudioMixerSnapshot FindSnapshot(string name)
		{
			foreach (AudioMixerSnapshot snapshot in m_Snapshots)
			{
				if (snapshot.name == name)
				{
					return snapshot;
				}
			}

			return null;
		}

		/// <summary>The groups whose path ("Master/Child/Grandchild") contains <paramref name="subPath"/>.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			List<AudioMixerGroup> found = new List<AudioMixerGroup>();
			foreach (AudioMixerGroup group in m_Groups)
			{
				if (subPath != null && group.path.IndexOf(subPath, StringComparison.Ordinal) >= 0)
				{
					found.Add(group);
				}
			}

			return found.ToArray();
		}

		/// <summary>Sets an exposed parameter; false if the mixer exposes none by that name.</summary>
		public bool SetFloat(string name, float value)
		{
			if (name == null || m_ParameterNames.IndexOf(name) < 0)
			{
				return false;
			}

			overrides[name] = value;
			return true;
		}

		/// <summary>Reads an exposed parameter: what was set, else its snapshot value.</summary>
		public bool GetFloat(string name, out float value)
		{
			int index = name == null ? -1 : m_ParameterNames.IndexOf(name);
			if (index < 0)
			{
				value = 0f;
				return false;
			}

			if (!overrides.TryGetValue(name, out value))
			{
				value = m_ParameterDefaults[index];
			}

			return true;
		}

		/// <summary>The snapshot the mixer is at or moving to.</summary>
		internal AudioMixerSnapshot CurrentSnapshot
		{
			get { return current; }
			set { current = value; }
		}

		internal void Setup(IEnumerable<string> snapshots, IEnumerable<string> groupPaths, IDictionary<string, float> parameters)
		{
			if (snapshots != null)
			{
				foreach (string snapshot in snapshots)
				{
					m_Snapshots.Add(new AudioMixerSnapshot(this, snapshot));
				}
			}

			if (groupPaths != null)
			{
				foreach (string path in groupPaths)
				{
					m_Groups.Add(new AudioMixerGroup(path));
				}
			}

			if (parameters != null)
			{
				foreach (KeyValuePair<string, float> parameter in parameters)
				{
					m_ParameterNames.Add(parameter.Key);
					m_ParameterDefaults.Add(parameter.Value);
				}
			}

			current = m_Snapshots.Count > 0 ? m_Snapshots[0] : null;
		}
	}
}
