/*
 * Turns platform lifetime events and controller connection events into pauses, saves and a resume
 * prompt. Start resolves storage and the lifetime service from the ServiceLocator and subscribes,
 * and OnDisable unsubscribes. The null check there covers a disable that happens before Start ran.
 * A constrained event or a controller loss during play starts a coroutine that waits until a game
 * level has loaded, then pauses through the PauseHandler. A controller loss in the main menu shows
 * the modal box straight away, and Resume is that box's callback.
 */
using UnityEngine;
using System.Collections;
using WelviDex.Logger;
using WelviDex.Storage;
using System;
using WelviDex.Users;

namespace WelviDex
{
	public class LifetimeManager : MonoBehaviour 
	{
		#region Fields

		private ILifetimeService service;
		private static IPausable pausable;
		private IStorage storage;
		private Coroutine pauseRoutine;
		private Coroutine controllerDisconnectRoutine;
		/// <summary>
		/// True from when the disconnect modal is shown until its Resume callback runs; while it is
		/// set, further disconnects are ignored.
		/// </summary>
		private bool isPaused;

		#endregion

		#region Properties

		/// <summary>
		/// Each read asks the PauseHandler for a Lite pausable, stores it in the static field, and
		/// then returns it.
		/// </summary>
		private static IPausable Pausable
		{
			get 
			{
				Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.Lite, out pausable);
				return pausable;
			}
		}

		#endregion

		#region MonoBehaviour

		void Start()
		{
			storage = ServiceLocator.Resolve<IStorage>();
			service = ServiceLocator.Resolve<ILifetimeService>();

			service.Constrained += OnConstrained;
			service.Resuming += OnResuming;
			service.Suspending += OnSuspending;
			service.Unconstrained += OnUnconstrained;
			UserServiceEvents.OnControllerDisconnected += OnControllerDisconnected;
			UserServiceEvents.OnControllerRestored += OnControllerRestored;
		}

		private void OnDisable()
		{
			if(service != null) {
				service.Constrained -= OnConstrained;
				service.Resuming -= OnResuming;
				service.Suspending -= OnSuspending;
				service.Unconstrained -= OnUnconstrained;
			}

			UserServiceEvents.OnControllerDisconnected -= OnControllerDisconnected;
			UserServiceEvents.OnControllerRestored -= OnControllerRestored;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// This only cancels pauseRoutine. A pause started by a disconnect is held in
		/// controllerDisconnectRoutine and keeps running.
		/// </summary>
		private void OnControllerRestored(object sender, EventArgs e)
		{
			if(pauseRoutine != null)
			{
				StopPauseRoutine();
			}
			
		}

		private void OnControllerDisconnected(object sender, EventArgs e)
		{
			Logger.Logger.Log("OnControllerDisconnected");
			if(isPaused){ return; }

			if(Game.IsInMainMenu())
			{
				ShowModalBox();
			}
			else
			{
				Pause(ref controllerDisconnectRoutine, true);
			}
		}

		private void ShowModalBox()
		{
			isPaused = true;
			string message = LocalizationUtility.Translate("MODAL_GENERAL_CONTROLLER_DISCONNECTED");
			string confirmText = LocalizationUtility.Translate("MENU_RESUME");
			ModalBox.Current.Show(message, confirmText, Resume);
		}

		private void OnConstrained()
		{
			Pause(ref pauseRoutine);
		}
		
		private void OnResuming()
		{
			StopPauseRoutine();
		}
		
		private void OnSuspending()
		{
			// Saves only when persistence allows it at that moment; otherwise the suspend goes
			// ahead without a save.
			if(PersistenceUtils.CanCurrentlySave())
			{
				Logger.Logger.Log("Saving");
				storage.Save();
			}
		}
		
		private void OnUnconstrained()
		{
			StopPauseRoutine();
		}

		#endregion

		#region Pausing

		/// <summary>
		/// Stopping the routine already in the given slot first means repeated triggers leave only
		/// one pending pause per slot.
		/// </summary>
		private void Pause(ref Coroutine routine, bool controllerDisconnected = false)
		{
			if(routine != null)
			{
				StopCoroutine(routine);
			}
			routine = StartCoroutine(DoPause(controllerDisconnected));
		}

		private void StopPauseRoutine()
		{
			if(pauseRoutine != null)
			{
				StopCoroutine(pauseRoutine);
				pauseRoutine = null;
			}
		}

		private void Resume()
		{
			isPaused = false;
			StopPauseRoutine();
			// Unpauses only inside a game level and only when ModalBox reports WillBeEmpty.
			if(Game.IsGameLevel() && ModalBox.Current.WillBeEmpty)
			{
				Singleton<PauseHandler>.Instance.ResumeCurrent();
			}
			ValidateController();
		}

		private static void ValidateController()
		{

		}

		/// <summary>
		/// Polls every 0.05 s of real time, so it still advances when the time scale is zero. It
		/// pauses only if the game is not already paused. For a disconnect, it waits a further 0.25
		/// s before showing the modal.
		/// </summary>
		private IEnumerator DoPause(bool controllerDisconnected)
		{
			Logger.Logger.Log("DoPause");
			var waitForSeconds = new WaitForSecondsRealtime(0.05f);
			yield return waitForSeconds;
			while(!Game.IsGameLevel())
			{
				yield return waitForSeconds;
			}

			while(Game.IsLoading())
			{
				yield return waitForSeconds;
			}

			if(!Singleton<PauseHandler>.Instance.IsPaused()){
				Singleton<PauseHandler>.Instance.Pause(Pausable);
			}

			if(controllerDisconnected)
			{
				yield return new WaitForSecondsRealtime(0.25f);
				ShowModalBox();
			}
			yield return null;
		}

		#endregion
	}
}
