// Stand-in for the BASIC dialect's runtime library (namespace Dbasic): the helpers, tables and
// streams that the compiled program calls, written from those calls.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

namespace Dbasic
{
	public interface IStream
	{
		void Close();
	}

	public class CStreamReader : StreamReader, IStream
	{
		public CStreamReader(string path, Encoding encoding) : base(path, encoding) { }
	}

	public class CStreamWriter : StreamWriter, IStream
	{
		public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) { }
	}

	public class CHtControls : Hashtable
	{
	}

	public class CCompareNumbers : IComparer
	{
		public int Compare(object x, object y)
		{
			return double.Parse(x.ToString(), b4p.cul).CompareTo(double.Parse(y.ToString(), b4p.cul));
		}
	}

	public class Other
	{
		private readonly b4p owner;

		public Other(b4p owner)
		{
			this.owner = owner;
		}

		public string SubString(string s, int start, int count)
		{
			if (start >= s.Length || count <= 0)
				return "";
			return s.Substring(start, Math.Min(count, s.Length - start));
		}

		public string IsNumber(string s)
		{
			double d;
			return double.TryParse(s, NumberStyles.Float, b4p.cul, out d) ? "true" : "false";
		}

		public IComparer GetComparar(int mode)
		{
			return owner.caseCompare;
		}

		public static string FixRuntimeControlName(string name, string module)
		{
			return "_" + module + "_" + name;
		}
	}
}
