using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
	/// <summary>
	/// Services by type and optional name. A later registration under the same type and name
	/// replaces the earlier one; resolving one never registered throws.
	/// </summary>
	public static class Locator
	{
		private static readonly Dictionary<(Type, string), object> s_services = new Dictionary<(Type, string), object>();

		public static void Register<T>(T service, string name = null)
		{
			s_services[(typeof(T), name)] = service;
		}

		public static T Resolve<T>(string name = null)
		{
			return (T)s_services[(typeof(T), name)];
		}
	}
}
