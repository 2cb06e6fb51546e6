// Stand-in for the script language's growable array (UnityScript.Lang.Array).
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		private readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object value) { items.Add(value); }

		public void Push(object value) { items.Add(value); }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		// A typed copy, e.g. ToBuiltin(typeof(string)) gives a string[]; an element of another
		// type throws InvalidCastException.
		public System.Array ToBuiltin(System.Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
			return result;
		}
	}
}
