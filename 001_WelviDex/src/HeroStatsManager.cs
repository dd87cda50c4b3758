/*
 * Hooks for reporting named statistics. AddStat and both CallEvent overloads have empty bodies,
 * and calls to CallEvent are compiled only when UNITY_XBOXONE is defined.
 */
using System.Diagnostics;
using WelviDex;
using UnityEngine;

public class HeroStatsManager : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
	}

    private void RefreshStatistics()
    {
    }

	public static void AddStat(string eventName)
	{
	}

	[Conditional("UNITY_XBOXONE")]
	public static void CallEvent(string eventName, string parameterName, float value)
	{
	}

	[Conditional("UNITY_XBOXONE")]
	public static void CallEvent(string eventName, string parameterName, int value)
	{
	}
}
