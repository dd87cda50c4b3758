using System;
using Host;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Test side of the engine: a fresh engine for each test, objects built as a scene holds them,
	/// and frames run on the stand-in loop.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// A fresh engine and plug-ins, and the game's static state forgotten
		/// (<see cref="GameStatics"/>); the host's scenes and assets registered when asked.
		/// </summary>
		public static void Fresh(bool registerGame = false)
		{
			HostGame.ResetAll();
			GameStatics.Forget();
			// One sequence for every run, so a test that passes once passes every time.
			UnityEngine.Random.InitState(1);
			if (registerGame)
			{
				HostGame.Register();
			}
		}

		/// <summary>Makes objects the way a scene does: they wake once all of them are built.</summary>
		public static void Build(Action build)
		{
			EngineHost.Build(build);
		}

		public static T Set<T>(T target, string field, object value)
		{
			return Fields.Set(target, field, value);
		}

		/// <summary>Reads the field named <paramref name="field"/> (private ones included) on the object or one of its bases.</summary>
		public static T Get<T>(object target, string field)
		{
			return (T)Fields.Find(target.GetType(), field).GetValue(target);
		}

		/// <summary>Runs frames for the given game seconds.</summary>
		public static void Run(float seconds)
		{
			EngineHost.Run(seconds);
		}

		/// <summary>Runs until the condition holds; fails the test if it doesn't within the time.</summary>
		public static void RunUntil(Func<bool> condition, float maxSeconds, string what)
		{
			if (!EngineHost.RunUntil(condition, maxSeconds))
			{
				throw new Xunit.Sdk.XunitException("Not reached within " + maxSeconds + " s: " + what);
			}
		}
	}
}
