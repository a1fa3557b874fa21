/*
 * Reflection utilities for restoring persisted objects. They find a type in an assembly, create an
 * instance through a parameterless constructor of any visibility, map a stored assembly name to an
 * assembly, and clear or add to a collection whether or not it implements IList.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal sealed class ReflectionHelper
	{
		public static Type GetTypeFromAssembly(Assembly assembly, string typeName)
		{
			return assembly.GetType(typeName);
		}

		public static object CreateInstance(Type type)
		{
			// Non-public constructors are included. A type without a parameterless instance
			// constructor yields null instead of an exception.
			var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (ctor == null)
			{
				return null;
			}

			return ctor.Invoke(BindingFlags.Default, null, new object[0], null);
		}

		public static Assembly ResolveAssemblyFlags(string asmName, PersFlags flags, Assembly assemblyDefault)
		{
			bool fullName = flags.HasFlag(PersFlags.FullName);
			bool webFormFakeNames = ((flags & PersFlags.WebFormFakeNames) != 0);

			return ResolveAssemblyName(asmName, fullName, webFormFakeNames, assemblyDefault);
		}

		public static Assembly ResolveAssemblyName(string asmName, bool fullName, bool webFormFakeNames, Assembly assemblyDefault)
		{
			var asmNameParsed = asmName;
			// Version, culture and key parts after the first comma are dropped, so only the simple
			// name is matched and loaded.
			int plusPos = asmName.IndexOf(',');
			if (plusPos != -1)
			{
				asmNameParsed = asmName.Substring(0, plusPos);
			}

			// Framework assemblies are taken from types that are already loaded, not loaded by
			// name.
			if (asmNameParsed == "System.Drawing")
			{
				return typeof(Color).Assembly;
			}
			else if (asmNameParsed == "System.Windows.Forms")
			{
				return typeof(AnchorStyles).Assembly;
			}
			else if (webFormFakeNames && asmNameParsed.EndsWith(".Server"))
			{
				// With webFormFakeNames, every ".Server" in the name becomes ".WinForms", so
				// "X.Server" is loaded as "X.WinForms"; the result then goes through the name
				// checks below.
				asmNameParsed = asmNameParsed.Replace(".Server", ".WinForms");
			}

			// Two fixed names resolve without loading: one to the assembly that defines
			// AttributeCode, the other to the caller's default assembly.
			if (asmNameParsed == "ChartFX.Internet.Base")
			{
				return typeof(AttributeCode).Assembly;
			}
			else if (asmNameParsed == "ChartFX.Internet.Borders")
			{
				return assemblyDefault;
			}

			asmName = asmNameParsed;

			// Any other name is loaded by its simple name; Assembly.Load throws if the assembly
			// cannot be found.
			return Assembly.Load(asmName);
		}

		internal static bool ClearCollection(object obj)
		{
			var list = obj as System.Collections.IList;
			if (list != null)
			{
				list.Clear();
				return true;

			}
			// Without IList, a public method named Clear is looked up by name and invoked with no
			// arguments. The result is false when the object has neither.
			var method = obj.GetType().GetMethod("Clear");

			if (method == null)
			{
				return false;
			}
			method.Invoke(obj, BindingFlags.Default, null, new object[0], null);
			return true;
		}

		internal static bool AddToCollection(object obj, object objChild)
		{
			var list = obj as System.Collections.IList;
			if (list != null)
			{
				list.Add(objChild);
				return true;
			}

			// The same fallback applies for Add, with the child passed as the only argument.
			var method = obj.GetType().GetMethod("Add");
			if (method == null)
			{
				return false;
			}

			method.Invoke(obj, BindingFlags.Default, null, new object[1] { objChild }, null);
			return true;
		}
	}
}
