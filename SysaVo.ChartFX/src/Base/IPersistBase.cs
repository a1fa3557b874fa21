/*
 * A two-way persistence interface. Each Serialize overload takes a name and a ref value, so the
 * same call can either write the value out or fill it in, falling back on the given default. Start
 * and End bracket a session, and OpenElement and CloseElement nest named elements. Flags,
 * FileMask, FileVersion, FileContents and Culture carry the session settings.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;

namespace SysaVo.ChartFX.Base
{
	public interface IPersistBase
	{
		bool Serialize(string sName, ref bool b, bool bDefault);
		bool Serialize(string sName, ref short n, short nDefault);
		bool Serialize(string sName, ref int n, int nDefault);
		bool Serialize(string sName, ref double d, double dDefault);
		bool Serialize(string sName, ref float f, float fDefault);
		bool Serialize(string sName, ref string s, string sDefault);
		bool Serialize(string sName, ref Color clr, Color clrDefault);
		/// <summary>
		/// A specific enum variable cannot be passed as ref Enum, so this overload returns the
		/// resulting value instead.
		/// </summary>
		Enum Serialize(string sName, Enum obj, Enum objDefault);

		/// <summary>
		/// The image, font and general object overloads take ObjFlags, whose bits cover naming,
		/// typing, reference, collection and array handling of the element.
		/// </summary>
		bool Serialize(string sName, ref Image img, ObjFlags flags );
		Object SerializeAsFont( string sName, Object objFont, ObjFlags flags);
		object Serialize(string sName, object obj, string sType, ObjFlags flags );

		// default variants discarded
		bool Serialize(string sName, ref Color clr);
		bool Serialize(string sName, ref string s);
		bool Serialize(string sName, ref Image img);

		// bool serialization - current file contents and checking
		int FileContents {get; set;}
		
		
		// genearic element support
		bool OpenElement( string name);
		void CloseElement();
		PersFlags Flags {get; set;}
		int FileMask {get; set;}
		int FileVersion {get; set;}
		
		System.Globalization.CultureInfo Culture {get; set;}

		bool Start(object objMain, string sSignature, PersFlags flagsInit, EventHandler createDelegate);
		void End();

		bool CanSerialize(string sName);

		EventHandler CreateDelegate {get; set;}

	} // IPersistable
}
