/*
 * Collects every attribute of type T applied to an assembly into an array.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web;

namespace CYMENEX.Web.Internal
{
	public static class ReflectionUtils
	{
		public static T[] GetCustomAttributes<T>(Assembly assembly) where T: Attribute
		{
			return assembly.GetCustomAttributes<T>().ToArray();
		}
	}
}
