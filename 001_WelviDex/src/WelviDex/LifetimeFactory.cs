using System;
using UnityEngine;
using WelviDex;

namespace WelviDex
{
	/// <summary>
	/// A utility class used for creating an instance of <see cref="ILifetimeService"/> used in a given application.
	/// </summary>
	public static class LifetimeFactory {
		#region Public Methods

		/// <summary>
		/// Returns a new instance on every call; nothing is cached.
		/// </summary>
		public static ILifetimeService Create()
		{
			var service = new DesktopLifetimeService();
			return service;
		}

		/// <summary>
		/// Each call creates another persistent manager that survives scene loads.
		/// </summary>
		public static GameObject CreateLifetimeServiceManager()
		{
			var container = new GameObject("__LifetimeService");
			container.AddComponent<LifetimeManager>();
			UnityEngine.Object.DontDestroyOnLoad(container);
			return container;
		}

		#endregion
	}
}
