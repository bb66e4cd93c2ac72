// Stands in for DigiWar.Security.Cryptography.UnixCrypt (a Unix crypt(3) in C#): it hands on to
// the C library's crypt in Debian's libcrypt.so.1, which gives the same traditional DES hash for a
// two-character salt.
using System;
using System.Runtime.InteropServices;

namespace DigiWar.Security.Cryptography
{
	public static class UnixCrypt
	{
		[DllImport("libcrypt.so.1", EntryPoint = "crypt")]
		private static extern IntPtr crypt(string key, string salt);

		/// <summary>
		/// Returns the 13-character hash: the salt followed by 11 characters.
		/// </summary>
		public static string Crypt(string salt, string textToEncrypt)
		{
			// crypt returns a pointer to a static buffer, so calls are serialised.
			lock (typeof(UnixCrypt))
			{
				return Marshal.PtrToStringAnsi(crypt(textToEncrypt, salt));
			}
		}
	}
}
