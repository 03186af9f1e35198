// Stands in for the Boo and UnityScript runtime libraries that the code compiled from UnityScript calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	// The compiled generator's state machine: MoveNext runs to the next Yield, which stores the state to resume at.
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected T _current;
		public int _state;
		public T Current => _current;
		object IEnumerator.Current => _current;
		public abstract bool MoveNext();
		protected bool Yield(int state, T value) { _state = state; _current = value; return true; }
		protected bool YieldDefault(int state) { _state = state; _current = default; return true; }
		public virtual void Dispose() { }
		public void Reset() => throw new NotSupportedException();
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// String concatenation; null counts as empty.
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}

namespace Boo.Lang.Runtime.DynamicDispatching
{
	internal static class NamespaceHolder { }
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(float value) => (int)value;

		// The leading integer part, as UnityScript's parseInt: "12" and "12.5" give 12.
		public static int parseInt(string value)
		{
			string s = value.TrimStart();
			int end = s.Length > 0 && (s[0] == '-' || s[0] == '+') ? 1 : 0;
			while (end < s.Length && char.IsAsciiDigit(s[end])) end++;
			return int.Parse(s.Substring(0, end), System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = Array.Empty<object>().GetEnumerator();
	}
}
