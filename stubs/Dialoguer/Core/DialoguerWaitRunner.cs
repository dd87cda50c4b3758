// Stand-in for Dialoguer: the behaviour that times wait phases.
using System.Collections;
using UnityEngine;

namespace DialoguerCore
{
	/// <summary>
	/// Runs the waits of wait phases as coroutines on an object of its own that outlives scene loads.
	/// </summary>
	public class DialoguerWaitRunner : MonoBehaviour
	{
		private static DialoguerWaitRunner instance;

		internal static void Run(IEnumerator routine)
		{
			if (instance == null)
			{
				GameObject host = new GameObject("Dialoguer");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<DialoguerWaitRunner>();
			}

			instance.StartCoroutine(routine);
		}
	}
}
