using System.Collections;
using UnityEngine;

namespace DraneTro.Unity
{
	/// <summary>
	/// Runs coroutines for plain objects on a hidden object kept across scene loads.
	/// </summary>
	public static class Engine
	{
		private static Runner s_runner;

		public static void StartCoroutine(IEnumerator routine)
		{
			// The engine's == tells a destroyed runner (e.g. after a frames reset) from a live one.
			if (s_runner == null)
			{
				var go = new GameObject("Engine");
				Object.DontDestroyOnLoad(go);
				s_runner = go.AddComponent<Runner>();
			}
			s_runner.StartCoroutine(routine);
		}

		private sealed class Runner : MonoBehaviour
		{
		}
	}
}
