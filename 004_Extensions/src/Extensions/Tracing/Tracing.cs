#region using statements
using System;
using System.Diagnostics;
#endregion

#if (DEBUG || TRACE)
namespace Extensions.Tracing
{
	/// <summary>
	/// Class to wrap the TRACE class from C# so that they are compiled away in release version
	/// Use pattern WriteLine("This {0} is an {1}", list_of_params)
	/// </summary>
	internal class TRACE
	{
		#region functions
		#region generate function, when don't want category in write mode
		[ConditionalAttribute("TRACE")]
		public static void WriteLine(string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Trace.WriteLine(szMsg);
		}

		[ConditionalAttribute("TRACE")]
		public static void WriteLineForCategory(string szCategory, string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Trace.WriteLine(szMsg, szCategory);
		}

		[ConditionalAttribute("TRACE")]
		public static void WriteLineIf(bool bCondition, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Trace.WriteLineIf(bCondition, szMsg);
			}
		}

		[ConditionalAttribute("TRACE")]
		public static void WriteLineForCategoryIf(bool bCondition, string szCategory, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Trace.WriteLineIf(bCondition, szMsg, szCategory);
			}
		}

		[ConditionalAttribute("TRACE")]
		public static void Assert(bool bCondition, string szPattern, params object[] p)
		{
			if (!bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Trace.Assert(bCondition, szMsg);
			}
		}

		[ConditionalAttribute("TRACE")]
		public static void Write(string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Trace.Write(szMsg);
		}

		[ConditionalAttribute("TRACE")]
		public static void WriteForCategory(string szCategory, string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Trace.Write(szMsg, szCategory);
		}

		[ConditionalAttribute("TRACE")]
		public static void WriteIf(bool bCondition, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Trace.WriteIf(bCondition, szMsg);
			}
		}

		[ConditionalAttribute("TRACE")]
		public static void WriteForCategoryIf(bool bCondition, string szCategory, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Trace.WriteIf(bCondition, szMsg, szCategory);
			}
		}

		[ConditionalAttribute("TRACE")]
		public static void Close()
		{
			Trace.Close();
		}

		[ConditionalAttribute("TRACE")]
		public static void Fail(string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Trace.Fail(szMsg);
		}

		public static bool Equals(object objA, object objB)
		{
			return Object.Equals(objA, objB);
		}

		public static bool ReferenceEquals(object objA, object objB)
		{
			return Object.ReferenceEquals(objA, objB);
		}

		[ConditionalAttribute("TRACE")]
			public static void Flush()
		{
			Trace.Flush();
		}

		[ConditionalAttribute("TRACE")]
			public static void Indent()
		{
			Trace.Indent();
		}

		[ConditionalAttribute("TRACE")]
			public static void Indent(int Step)
		{
			while (Step > 0)
			{
				Indent();
				Step--;
			}
		}

		[ConditionalAttribute("TRACE")]
		public static void Unindent()
		{
			Trace.Unindent();
		}

		[ConditionalAttribute("TRACE")]
			public static void Unindent(int Step)
		{
			while (Step > 0)
			{
				Unindent();
				Step--;
			}
		}
		#endregion

		#region properties
		public static bool AutoFlush
		{
			get
			{
				return Trace.AutoFlush;
			}
			set
			{
				Trace.AutoFlush = value;
			}
		}

		public static int IndentLevel
		{
			get
			{
				return Trace.IndentLevel;
			}
			set
			{
				Trace.IndentLevel = value;
			}
		}

		public static int IndentSize
		{
			get
			{
				return Trace.IndentSize;
			}
			set
			{
				Trace.IndentSize = value;
			}
		}

		public static TraceListenerCollection Listeners
		{
			get
			{
				return Trace.Listeners;
			}
		}
		#endregion
		#endregion
	}


	/// <summary>
	/// Class to wrap the DEBUG class from C# so that they are compiled away in release version
	/// Use pattern WriteLine("This {0} is an {1}", list_of_params)
	/// </summary>
	internal class DEBUG
	{
		#region functions
		#region generate function, when don't want category in write mode
		[ConditionalAttribute("DEBUG")]
		public static void WriteLine(string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Debug.WriteLine(szMsg);
		}

		[ConditionalAttribute("DEBUG")]
		public static void WriteLineForCategory(string szCategory, string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Debug.WriteLine(szMsg, szCategory);
		}

		[ConditionalAttribute("DEBUG")]
		public static void WriteLineIf(bool bCondition, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Debug.WriteLineIf(bCondition, szMsg);
			}
		}

		[ConditionalAttribute("DEBUG")]
		public static void WriteLineForCategoryIf(bool bCondition, string szCategory, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Debug.WriteLineIf(bCondition, szMsg, szCategory);
			}
		}

		[ConditionalAttribute("DEBUG")]
		public static void Assert(bool bCondition, string szPattern, params object[] p)
		{
			if (!bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Debug.Assert(bCondition, szMsg);
			}
		}

		[ConditionalAttribute("DEBUG")]
		public static void Write(string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Debug.Write(szMsg);
		}

		[ConditionalAttribute("DEBUG")]
		public static void WriteForCategory(string szCategory, string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Debug.Write(szMsg, szCategory);
		}

		[ConditionalAttribute("DEBUG")]
		public static void WriteIf(bool bCondition, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Debug.WriteIf(bCondition, szMsg);
			}
		}

		[ConditionalAttribute("DEBUG")]
		public static void WriteForCategoryIf(bool bCondition, string szCategory, string szPattern, params object[] p)
		{
			if (bCondition)
			{
				string	szMsg = string.Format(szPattern, p);
				Debug.WriteIf(bCondition, szMsg, szCategory);
			}
		}

		[ConditionalAttribute("DEBUG")]
		public static void Close()
		{
			Debug.Close();
		}

		[ConditionalAttribute("DEBUG")]
		public static void Fail(string szPattern, params object[] p)
		{
			string	szMsg = string.Format(szPattern, p);
			Debug.Fail(szMsg);
		}

		public static bool Equals(object objA, object objB)
		{
			return Object.Equals(objA, objB);
		}

		public static bool ReferenceEquals(object objA, object objB)
		{
			return Object.ReferenceEquals(objA, objB);
		}

		[ConditionalAttribute("DEBUG")]
		public static void Flush()
		{
			Debug.Flush();
		}

		[ConditionalAttribute("DEBUG")]
		public static void Indent()
		{
			Debug.Indent();
		}

		[ConditionalAttribute("DEBUG")]
		public static void Indent(int Step)
		{
			while (Step > 0)
			{
				Indent();
				Step--;
			}
		}

		[ConditionalAttribute("DEBUG")]
		public static void Unindent()
		{
			Debug.Unindent();
		}

		[ConditionalAttribute("DEBUG")]
		public static void Unindent(int Step)
		{
			while (Step > 0)
			{
				Unindent();
				Step--;
			}
		}
		#endregion

		#region properties
		public static bool AutoFlush
		{
			get
			{
				return Debug.AutoFlush;
			}
			set
			{
				Debug.AutoFlush = value;
			}
		}

		public static int IndentLevel
		{
			get
			{
				return Debug.IndentLevel;
			}
			set
			{
				Debug.IndentLevel = value;
			}
		}

		public static int IndentSize
		{
			get
			{
				return Debug.IndentSize;
			}
			set
			{
				Debug.IndentSize = value;
			}
		}

		public static TraceListenerCollection Listeners
		{
			get
			{
				return Debug.Listeners;
			}
		}
		#endregion
		#endregion
	}
}
#endif // DEBUG || TRACE
