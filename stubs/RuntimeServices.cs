// Stand-in for the engine's script runtime helper (Boo.Lang.Runtime.RuntimeServices).
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Null-safe equality: two nulls are equal; otherwise the non-null side's Equals decides,
		// so an object that compares equal to null (a destroyed engine object) counts as null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			return lhs.Equals(rhs);
		}

		// The script language's "+" on two strings; a null side counts as empty.
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}
	}
}
