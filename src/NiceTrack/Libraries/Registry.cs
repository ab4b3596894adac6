/*******************************************************************************
 * NiceTrack
 * 
 * Win32 registry access for the .NET 
 * Compact Framework
********************************************************************************/
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

namespace NiceTrack.Libraries
{
	/// <summary>
	/// Static wrappers over the coredll registry functions. A key handle travels as an int and is
	/// cast to uint for each native call, and a native result code of 0 means success.
	/// </summary>
	public class Registry
	{
		public enum KeyDisposition
		{
			REG_CREATED_NEW_KEY = 1,
			REG_OPENED_EXISTING_KEY = 2
		}

		/// <summary>
		/// These are the predefined root handles, passed unchanged as the hKey argument of the
		/// native calls.
		/// </summary>
		public enum RootKey : uint
		{
			HKEY_CLASSES_ROOT = 0x80000000,
			HKEY_CURRENT_USER = 0x80000001,
			HKEY_LOCAL_MACHINE = 0x80000002,
			HKEY_USERS = 0x80000003,
		}
		
		/// <summary>
		/// Registry value type codes: the query methods compare the type reported by the native
		/// call against them, and the setters pass them as lpType.
		/// </summary>
		private const int REG_NONE = 0;
		private const int REG_SZ = 1;
		private const int REG_EXPAND_SZ = 2;
		private const int REG_BINARY = 3;
		private const int REG_DWORD = 4;

		[DllImport("coredll.dll")]
		private static extern int RegOpenKeyExW(uint hKey, string lpSubKey, int ulOptions, int samDesired, ref int phkResult);
		[DllImport("coredll")]
		private static extern int RegCreateKeyExW(uint hKey, char[] lpSubKey, int lpReserved, string lpClass, int dwOptions, int samDesired, ref int lpSecurityAttributes, ref int phkResult, ref int lpdwDisposition);
		[DllImport("coredll.dll")]
		private static extern int RegQueryValueExW(uint hKey, string lpValueName, int lpReserved, ref int lpType, byte[] lpData, ref int lpcbData);
		[DllImport("coredll.dll")]
		private static extern int RegSetValueExW(uint hKey, string lpValueName, int lpReserved, int lpType, byte[] lpData, int lpcbData);
		[DllImport("coredll.dll")]
		private static extern int RegDeleteValueW(uint hKey, string lpValueName);
		[DllImport("coredll.dll")]
		private static extern int RegDeleteKeyW(uint hKey, string lpSubKey);
		[DllImport("coredll.dll")]
		private static extern int RegCloseKey(uint hKey);
		
		/// <summary>
		/// Errors are only written to the console. The returned handle stays 0 unless the native
		/// call filled it in, so callers can test it against 0.
		/// </summary>
		public static int OpenKey(RootKey RootKey, string SubKey)
		{
			int hkKey = 0,
				lResult = 0;
			
			try
			{
				lResult = RegOpenKeyExW((uint)RootKey, SubKey, 0, 0, ref hkKey);
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception opening key: " + e.Message);
			}
			
			if(lResult != 0)
				Console.WriteLine("Failed to open key: " + lResult.ToString());

			return hkKey;
		}
		
		/// <summary>
		/// Disposition is written only on success, as 1 for a newly created key or 2 for one that
		/// already existed; the handle is returned as in OpenKey.
		/// </summary>
		public static int CreateKey(RootKey RootKey, string SubKey, string KeyClass, ref KeyDisposition Disposition)
		{
			int hkKey = 0,
				hkResult = 0,
				lResult = 0,
				hkDummy = 0;
			
			// The key name is copied into a char array one longer than SubKey, so it ends with
			// the terminating null that the native call reads up to.
			char[] szSubKey = new char[SubKey.Length + 1];

			try
			{			
				for(int i = 0, lenSubKey = SubKey.Length; i < lenSubKey; i++)
					szSubKey[i] = SubKey[i];
					
				lResult = RegCreateKeyExW((uint)RootKey, szSubKey, 0, KeyClass, 0, 0, ref hkDummy, ref hkKey, ref hkResult);
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception creating key: " + e.Message);
			}
			
			if(lResult != 0)
				Console.WriteLine("Failed to create key: " + lResult.ToString());
			else
				Disposition = (KeyDisposition)hkResult;
				
			return hkKey;
		}

		public static int QueryValueInteger(int hKey, string ValueName)
		{
			int lType = 0,
				lSize = 0,
				lResult = 0;
				
			Byte[] Value = null;
				
			// The first call passes a null buffer so that the native call reports the needed size
			// in lSize, and the second call fills a buffer of that size. A stored DWORD of 5 comes
			// back as 5. Any other type yields 0, which cannot be told apart from a stored 0.
			lResult = RegQueryValueExW((uint)hKey, ValueName, 0, ref lType, Value, ref lSize);
			Value = new byte[lSize];
			lResult = RegQueryValueExW((uint)hKey, ValueName, 0, ref lType, Value, ref lSize);
						
			if(lType == REG_DWORD)
				return BitConverter.ToInt32(Value, 0);
				
			return 0;
		}

		public static byte[] QueryValueBinary(int hKey, string ValueName)
		{
			int lType = 0,
				lSize = 0,
				lResult = 0;
				
			Byte[] Value = null;
				
			// This uses the same two-call sizing as QueryValueInteger; a value of any type other
			// than REG_BINARY gives null.
			lResult = RegQueryValueExW((uint)hKey, ValueName, 0, ref lType, Value, ref lSize);
			Value = new byte[lSize];
			lResult = RegQueryValueExW((uint)hKey, ValueName, 0, ref lType, Value, ref lSize);
						
			if(lType == REG_BINARY)
				return Value;
				
			return null;
		}

		public static string QueryValueString(int hKey, string ValueName)
		{
			int lType = 0,
				lSize = 0,
				lResult = 0;
			
			Byte[] Value = null;

			lResult = RegQueryValueExW((uint)hKey, ValueName, 0, ref lType, Value, ref lSize);
			Console.WriteLine("size: " + lSize.ToString());
			Value = new byte[lSize];
			lResult = RegQueryValueExW((uint)hKey, ValueName, 0, ref lType, Value, ref lSize);
			
			// The decoded length is the full reported byte count. A value written by
			// SetValue(string) for "AB" holds 6 bytes, so it comes back as three characters, the
			// last one '\0'. Types other than REG_SZ and REG_EXPAND_SZ give an empty string.
			if(lType == REG_SZ || lType == REG_EXPAND_SZ)
				return Encoding.Unicode.GetString(Value, 0, lSize);
				
			return "";
		}
		
		/// <summary>
		/// Stores the 4 bytes of the int as REG_DWORD and returns false when the native call
		/// reports a nonzero result.
		/// </summary>
		public static bool SetValue(int hKey, string ValueName, int Value)
		{
			Byte[] bValue = BitConverter.GetBytes(Value);
			
			try
			{
				int lResult = RegSetValueExW((uint)hKey, ValueName, 0, REG_DWORD, bValue, bValue.GetLength(0));
				if(lResult != 0)
				{
					Console.WriteLine("Failed to set value: " + lResult.ToString());
					return false;
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception setting value: " + e.Message);
			}
			
			return true;
		}
		
		public static bool SetValue(int hKey, string ValueName, string Value)
		{
			Byte[] bValue = new Byte[Encoding.Unicode.GetByteCount(Value) + 2];
			// The UTF-16 data fills the array but its last two bytes, which stay 0 as the
			// terminator. For "AB" (4 bytes), 6 bytes are stored.
			Encoding.Unicode.GetBytes(Value, 0, Value.Length, bValue, 0);
			bValue[bValue.GetUpperBound(0)] = 0;

			try
			{
				int lResult = RegSetValueExW((uint)hKey, ValueName, 0, REG_SZ, bValue, bValue.GetLength(0));
				if(lResult != 0)
				{
					Console.WriteLine("Failed to set value: " + lResult.ToString());
					return false;
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception setting value: " + e.Message);
			}
			
			return true;
		}

		/// <summary>
		/// Stores the array as REG_BINARY at its full length, which QueryValueBinary returns
		/// unchanged.
		/// </summary>
		public static bool SetValue(int hKey, string ValueName, Byte[] Value)
		{
			try
			{
				int lResult = RegSetValueExW((uint)hKey, ValueName, 0, REG_BINARY, Value, Value.Length);
				if(lResult != 0)
				{
					Console.WriteLine("Failed to set value key: " + lResult.ToString());
					return false;
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception setting value: " + e.Message);
			}
			
			return true;
		}
		
		/// <summary>
		/// Returns false on a nonzero native result; DeleteKey below follows the same convention.
		/// </summary>
		public static bool DeleteValue(int hKey, string lpValueName)
		{
			try
			{
				int lResult = RegDeleteValueW((uint)hKey, lpValueName);
				if(lResult != 0)
				{
					Console.WriteLine("Failed to delete value key");
					return false;
				}	
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception deleting value: " + e.Message);
			}
				
			return true;
		}

		public static bool DeleteKey(int hKey, string lpSubKey)
		{
			try
			{
				int lResult = RegDeleteKeyW((uint)hKey, lpSubKey);
				if(lResult != 0)
				{
					Console.WriteLine("Failed to delete key");
					return false;
				}	
			}
			catch(Exception e)
			{
				Console.WriteLine("Failed to delete key: " + e.Message);
			}
				
			return true;
		}

		/// <summary>
		/// The caller's handle is zeroed only when closing succeeds, so after a failed close it
		/// still holds the open handle.
		/// </summary>
		public static bool CloseKey(ref int hKey)
		{
			int lResult = RegCloseKey((uint)hKey);
			
			if(lResult == 0)
			{
				hKey = 0;
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Matches the exact, case-sensitive enum member name: "HKEY_USERS" gives HKEY_USERS, while
		/// "hkey_users" or any unknown name gives (RootKey)0, which is no named member.
		/// </summary>
		public static RootKey RootNameToValue(string KeyName)
		{
			if(KeyName.Equals(RootKey.HKEY_LOCAL_MACHINE.ToString()))
				return RootKey.HKEY_LOCAL_MACHINE;
			else if(KeyName.Equals(RootKey.HKEY_CLASSES_ROOT.ToString()))
				return RootKey.HKEY_CLASSES_ROOT;
			else if(KeyName.Equals(RootKey.HKEY_CURRENT_USER.ToString()))
				return RootKey.HKEY_CURRENT_USER;
			else if(KeyName.Equals(RootKey.HKEY_USERS.ToString()))
				return RootKey.HKEY_USERS;
				
			return (RootKey)0x00000000;
		}
	}
}
