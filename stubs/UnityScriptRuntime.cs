// Stand-in for the UnityScript/Boo runtime that scripts converted from UnityScript call:
// UnityScript's growing Array and Boo's RuntimeServices. Only the members the scripts call.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>Untyped items; setting an index past the end grows the array to it.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static object Coerce(object value, Type toType) { return Convert.ChangeType(value, toType); }
	}
}
