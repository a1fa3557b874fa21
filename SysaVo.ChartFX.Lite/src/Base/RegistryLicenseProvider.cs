/*
 * Supplies the license for licensed components through one static ChartLicense shared by every
 * type and instance, which LicenseManager2.ValidateLicense builds. As an IFormatResolver, it reads
 * license text from the default value of the registry key HKEY_CLASSES_ROOT\Licenses\<resource
 * key>, optionally under a sub key, and reports failures through ref flags. ReadLicenseFile reads
 * the same header-then-body layout from a file.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Text;

namespace SysaVo.ChartFX.Lite.Base
{
	public sealed class RegistryLicenseProvider : LicenseProvider, IFormatResolver
	{
		private static ChartLicense cachedLicense;

		/// <summary>
		/// The license is rebuilt when none is cached, or when the cached one carries DesignTime
		/// and the request is at design time. Otherwise, at design time, the cached key is saved
		/// into the context for the type.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (cachedLicense == null || ((cachedLicense.loadedFlags & ChartLayoutFlags.DesignTime) != 0 && context.UsageMode == LicenseUsageMode.Designtime))
			{
				cachedLicense = LicenseManager2.ValidateLicense(context, type, instance, allowExceptions, this);
			}
			else if (context != null && context.UsageMode == LicenseUsageMode.Designtime)
			{
				context.SetSavedLicenseKey(type, cachedLicense.LicenseKey);
			}
			return cachedLicense;
		}

		/// <summary>
		/// Skips lines until the first empty one, then joins the following lines up to the next
		/// empty line or the end. Exceptions are swallowed, and a missing file or an empty result
		/// gives null.
		/// </summary>
		private string ReadLicenseFile(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			StreamReader streamReader = null;
			string text = null;
			try
			{
				streamReader = File.OpenText(path);
				do
				{
					text = streamReader.ReadLine();
				}
				while (text.Length != 0);
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(streamReader.ReadLine());
				string line;
				while (true)
				{
					line = streamReader.ReadLine();
					if (line == null || line.Length == 0)
					{
						break;
					}
					// CRLF goes between lines only, never after the last one.
					stringBuilder.Append("\r\n");
					stringBuilder.Append(line);
				}
				text = stringBuilder.ToString();
			}
			catch
			{
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
			if (text == null || text.Length == 0)
			{
				return null;
			}
			return text;
		}

		/// <summary>
		/// With subKey "x", the key path is Licenses\&lt;key&gt;\x. The error codes are
		/// AccessDenied for a SecurityException, RegistryError|NotFound for other open failures,
		/// NotFound for a missing key, RegistryError|AccessDenied for a null default value, and all
		/// three when reading fails.
		/// </summary>
		string IFormatResolver.FormatValue(Type type, string subKey, ref ChartLayoutFlags error)
		{
			string resourceKey = LicenseManager2.GetResourceKey(type, "License.txt");
			string keyPath = "Licenses\\" + resourceKey;
			RegistryKey registryKey = null;
			if (subKey != null)
			{
				keyPath = keyPath + "\\" + subKey;
			}
			try
			{
				registryKey = Registry.ClassesRoot.OpenSubKey(keyPath);
			}
			catch (Exception ex)
			{
				if (ex is SecurityException)
				{
					error = ChartLayoutFlags.AccessDenied;
				}
				else
				{
					error = ChartLayoutFlags.RegistryError | ChartLayoutFlags.NotFound;
				}
				return null;
			}
			if (registryKey == null)
			{
				error = ChartLayoutFlags.NotFound;
				return null;
			}
			try
			{
				// Reads the unnamed default value; a value that is not a string makes the cast
				// throw, which lands in the catch.
				string result = (string)registryKey.GetValue(null);
				registryKey.Close();
				if (result == null)
				{
					error = ChartLayoutFlags.RegistryError | ChartLayoutFlags.AccessDenied;
				}
				return result;
			}
			catch
			{
				error = ChartLayoutFlags.RegistryError | ChartLayoutFlags.AccessDenied | ChartLayoutFlags.NotFound;
				return null;
			}
		}
	}
}
