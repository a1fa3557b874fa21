/*
 * Design-time support for the chart. It holds a description attribute whose lookup dictionary is
 * shared by every instance, and a marker attribute. A helper struct covers registry install-path
 * lookup, string slicing, file and assembly version text, shell launching, and reflection calls
 * that turn a failure into null or an empty string. A converter shows axis limits as "Auto".
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Win32;
using System.Reflection;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Drawing.Design;

namespace SysaVo.ChartFX.Lite.Design
{
	[AttributeUsage(AttributeTargets.Property)]
	public class EldevexDescriptionAttribute : Base.EldevexDescriptionBaseAttribute
	{
		/// <summary>
		/// Static, so assigning Dictionary through any one instance changes it for all instances.
		/// </summary>
		static StringDictionary dictionary;

		public EldevexDescriptionAttribute(string s) : base(s)
		{
		}
		
		#region Properties

		public override StringDictionary Dictionary
		{
			get { return dictionary; }

			set { dictionary = value; }
		}
		#endregion
	}

	#region Core Classes & Structs
	internal struct AssemblyHelper
	{
		internal const double DoubleMax = Double.MaxValue;

		public static string GetInstallPath(string filePath, bool fileProtocol)
		{
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(Base.ChartInfo.RegistryPath);
			if(registryKey == null)
			{
				return string.Empty;
			}

            Object pathName = registryKey.GetValue("PathName");
			
			string path = filePath;
			if(pathName != null && pathName is string)
			{
				path = (string)pathName;

				if(path.Length != 0)	
				{
					string x = Path.Combine(Path.Combine(path, "bin"), filePath);
					path = (fileProtocol) ? ("file:///" + x.Replace("\\", "/")) : x;
				}
			}
			registryKey.Close();
			return path;
		}

		/// <summary>
		/// Returns the text after the first sLeft up to the next cRight, or to the end when no
		/// cRight follows. A null sLeft starts at 0, and an sLeft that is not found gives an empty
		/// string. E.g. Between("a=1, b=2", "b=", ',') is "2" and Between("a=1, b=2", null, ',') is
		/// "a=1".
		/// </summary>
		internal static string Between(string s, string sLeft, char cRight)
		{
			int left;
			if(sLeft == null)
			{
				left = 0;
			}
			else
			{
				left = s.IndexOf(sLeft);
				if(left == -1)
				{
					return string.Empty;
				}

				left += sLeft.Length;
			}

			int right = s.IndexOf(cRight, left);
			if(right == -1)
			{
				return s.Substring(left);
			}
			else
			{
				return s.Substring(left, 
					right - left);
			}
		}

		internal static string GetFileVersion(Assembly assembly, string assemblyName)
		{
			try
			{
				// The file path is the install lookup plus .dll; any failure, such as a missing
				// file, returns an empty string instead of throwing.
				string assemblyPath = AssemblyHelper.GetInstallPath(assemblyName, false);
				assemblyPath += ".dll";
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
				return string.Format("{0}.{1}.{2}.{3}",
					versionInfo.FileMajorPart, 
					versionInfo.FileMinorPart,
					versionInfo.FileBuildPart,
					versionInfo.FilePrivatePart
				);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// A null instance uses the executing assembly. The short name and Version= part are cut
		/// from Assembly.FullName, whose parts are comma-separated and begin with the name, and are
		/// joined with the file version as Assembly=...&amp;AssemblyVersion=...&amp;Version=...
		/// </summary>
		internal static string GetAssemblyInfo(object instance)
		{
			Assembly assembly;

			if(instance == null)
			{
				assembly = Assembly.GetExecutingAssembly();
			}
			else
			{
				assembly = instance.GetType().Assembly;
			}

			StringBuilder queryParams = new StringBuilder();
			string assemblyName = assembly.FullName;
			string assemblyShortName = AssemblyHelper.Between(assemblyName, null, ',');

			queryParams.Append("Assembly=");
			queryParams.Append(assemblyShortName);

			queryParams.Append("&AssemblyVersion=");
			queryParams.Append(AssemblyHelper.Between(assemblyName, "Version=", ','));

			queryParams.Append("&Version=");
			queryParams.Append(AssemblyHelper.GetFileVersion(assembly, assemblyShortName));

			return queryParams.ToString();
		}

		internal static void OpenFile(string path)
		{
			Process process = new Process();
			process.StartInfo.FileName = path;
			// With UseShellExecute the path may be a document or folder, which opens in the
			// program associated with it.
			process.StartInfo.UseShellExecute = true;
			process.Start();
		}

		/// <summary>
		/// Looks up a public property by name and calls its getter. A missing property, a null
		/// instance or a getter that throws all return null, so a failed lookup cannot be told
		/// apart from a null value.
		/// </summary>
		public static object GetPropertyValue(object instance, string propName)
		{
			try
			{
				Type type = instance.GetType();
				PropertyInfo propInfo = type.GetProperty(propName);
				MethodInfo methodInfo = propInfo.GetGetMethod(true);
				return methodInfo.Invoke(instance, new object[]{});
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// propName names the interface, matched ignoring case; the method is found on that
		/// interface and invoked with param, and any failure returns null.
		/// </summary>
		public static object InvokeInterfaceMethod(object instance, string propName, string methodName, object[] param)
		{
			try
			{
				Type type = instance.GetType();
				Type iface = type.GetInterface(propName, true);
				MethodInfo method = iface.GetMethod(methodName);
				if(method != null)
				{
					return method.Invoke(instance, param);
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}

		public static object InvokeMethod(object instance, string propName, object[] param)
		{
			try
			{
				Type type = instance.GetType();
				// GetMethod by name alone throws when the name is overloaded, and the catch turns
				// that into null like any other failure.
				MethodInfo method = type.GetMethod(propName);
				if(method != null)
				{
					return method.Invoke(instance, param);
				}
				return null;
			}
			catch
			{
				return null;
			}
		}
	}
	#endregion

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NoDocCollectionAttribute : Attribute
	{
		public NoDocCollectionAttribute()
		{
		}
	}
}

namespace SysaVo.ChartFX.Lite.Design
{
	public sealed class MinMaxConverter : DoubleConverter
	{
		public override object ConvertTo(
			ITypeDescriptorContext context, 
			CultureInfo cultInfo, 
			object value, 
			Type destinationType
		)
		{
			// Shown as Auto when the axis in the context has AutoScale set or the value is the
			// double.MaxValue or double.MinValue marker; context.Instance must be an Axis.
			if(destinationType == typeof(string))
			{
				bool autoScale = false;
				if(context != null)
				{
					Axis axis = (Axis)context.Instance;
					autoScale = (axis.StyleFlags & Base.AxisStyle.AutoScale) != 0;
				}

				if(autoScale || 
					(double)value == double.MaxValue || (double)value == double.MinValue)
				{
					return "Auto";
				}
			}

			return base.ConvertTo(context, cultInfo, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(
			ITypeDescriptorContext context,
			CultureInfo cultInfo, 
			object value
		)
		{
			if(value is string)
			{
				string textVal = (string)value;
				// Empty text or exactly Auto, case-sensitive, stores double.MaxValue, which
				// ConvertTo shows again as Auto; any other text is parsed by DoubleConverter.
				if(textVal == string.Empty || textVal == "Auto")
				{
					return double.MaxValue;
				}
			}

			return base.ConvertFrom(context, cultInfo, value);
		}
	}
}
