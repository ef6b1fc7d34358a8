// Stand-in for the Boo runtime helpers (Boo.Lang.Runtime.RuntimeServices) that the UnityScript-converted scripts call.
using System;

namespace Boo.Lang
{
	internal static class BooNamespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32(object value) { return value is int ? (int)value : Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture); }
		static bool Numeric(object o) { return o is int || o is long || o is short || o is byte || o is float || o is double || o is decimal; }
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (Numeric(lhs) && Numeric(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}
		public static object Coerce(object value, Type toType) { return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType); }
	}
}
