/*
 * Implements the lifetime service for desktop: Initialize assigns a new session Guid and returns
 * an already-resolved promise, so callers can chain on it at once.
 */
using UnityEngine;
using System;

namespace WelviDex 
{
	public class DesktopLifetimeService : ILifetimeService, IDisposable {
		#region Fields

		#endregion

		#region Properties

		#endregion

		#region Public Methods
		
		public void Dispose() {

		}
		
		public Promises.IPromise Initialize()
		{
			sessionID = System.Guid.NewGuid();
			return Promises.Promise.Resolved();
		}
		#region ILifetimeService

		/// <summary>
		/// Holds Guid.Empty until Initialize runs, and each call replaces it with a new value.
		/// </summary>
		public System.Guid sessionID
		{
			get;
			set;
		}
		
		public event ConstrainedDelegate Constrained;
		public event ResumingDelegate Resuming;
		public event SuspendingDelegate Suspending;
		public event UnconstrainedDelegate Unconstrained;
		public event ConnectionStatusChangedDelegate ConnectionStatusChanged;

		#endregion

		#endregion
	}
}
