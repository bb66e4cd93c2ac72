using System;
using System.Data.SQLite;

namespace Quasario.Client
{
	/// <summary>
	/// This function will escape single quotation marks by doubling them
	/// </summary>
	[SQLiteFunction(Name="SafeText", Arguments=1, FuncType=FunctionType.Scalar ) ] 
	class SafeText : SQLiteFunction 
	{ 
		public override object  Invoke(object[]  args) 
		{ 
			string s = Convert.ToString(args[0]);

			string t  = s.Replace("'", "''");
							
			return t; 
		} 
	} 

	/// <summary>
	/// This function will return the Base64 decoded string
	/// </summary>
	[SQLiteFunction(Name="Base64Decode", Arguments=1, FuncType=FunctionType.Scalar ) ] 
	class Base64Decode : SQLiteFunction 
	{ 
		public override object  Invoke(object[]  args) 
		{ 
			string s = Convert.ToString(args[0]);

			int test = 0;
			// A plain integer is returned unchanged; the round-trip test keeps "007" or "+5" on
			// the decode path, since they parse but do not round-trip.
			if (Int32.TryParse(s, out test))
			{
				if (test.ToString() == s)
				{
					// this string is an integer already (it wasn't base64 encoded)
					return s;
				}
			}

			try
			{
				byte[] byteArray = System.Convert.FromBase64String(s);
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
				string t = enc.GetString(byteArray, 0, byteArray.Length);
				return t;
			}
			catch (Exception ex)
			{
				string msg = String.Format("Base64Decode of '{0}' failed.\n Reason: {1}", s, ex.Message);
				Logger.log.Error(msg);
				UpdateErrors.errorHappened = true;
				UpdateErrors.msg = msg;
				return s;
			}
		} 
	} 
	
	/// <summary>
	/// This function simply unescapes the xml escaping characters.
	/// "Busy &amp; Window &gt; Low" -> "Busy & Window > Low"
	/// </summary>
	[SQLiteFunction(Name="XmlUnEscapeString", Arguments=1, FuncType=FunctionType.Scalar ) ] 
	class XmlUnEscapeString : SQLiteFunction 
	{ 
		public override object  Invoke(object[]  args) 
		{ 
			string s = Convert.ToString(args[0]);

			// "&amp;" is replaced last so that "&amp;lt;" becomes "&lt;" rather than "<".
			s = s.Replace("&lt;", "<");
			s = s.Replace("&gt;", ">");
			s = s.Replace("&quot;", "\"");
			s = s.Replace("&apos;", "'");
			s = s.Replace("&amp;", "&");

			return s; 
		} 
	} 

	/// <summary>
	/// Shared static state; callers should call Clear before a run and read it after, and it is not
	/// thread-safe.
	/// </summary>
	public static class UpdateErrors
	{
		public static bool errorHappened;
		public static string msg;
		public static void Clear()
		{
			errorHappened = false;
			msg = "";
		}
	}
}
