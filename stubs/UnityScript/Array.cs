// Stand-in for UnityScript's runtime list UnityScript.Lang.Array and the UnityBuiltins helpers the converted scripts call.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(IEnumerable items) { foreach (object o in items) InnerList.Add(o); }
		public static implicit operator Array(System.Array a) { return new Array(a); }
		public int length { get { return InnerList.Count; } set { while (InnerList.Count > value) InnerList.RemoveAt(InnerList.Count - 1); while (InnerList.Count < value) InnerList.Add(null); } }
		public object this[int index]
		{
			get { return InnerList[index]; }
			set { while (InnerList.Count <= index) InnerList.Add(null); InnerList[index] = value; }
		}
		public int Push(object value) { InnerList.Add(value); return InnerList.Count; }
		public void Add(object value) { InnerList.Add(value); }
		public object Shift() { object o = InnerList[0]; InnerList.RemoveAt(0); return o; }
		public string join(string separator)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < InnerList.Count; i++) { if (i > 0) b.Append(separator); b.Append(InnerList[i]); }
			return b.ToString();
		}
		public override string ToString() { return join(","); }
	}

	public static class UnityBuiltins
	{
		// The leading integer of the text (after blanks), as JavaScript's parseInt; -1 where the text has none.
		public static int parseInt(string value)
		{
			string s = (value ?? "").Trim();
			int i = 0;
			if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
			while (i < s.Length && char.IsDigit(s[i])) i++;
			int r;
			return int.TryParse(s.Substring(0, i), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r) ? r : -1;
		}
		public static float parseFloat(string value)
		{
			float r;
			return float.TryParse((value ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : 0f;
		}
	}
}
