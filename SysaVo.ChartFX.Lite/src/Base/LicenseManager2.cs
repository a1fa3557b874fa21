/*
 * Decides whether a licensed type may be used, and returns a ChartLicense, returns null, or
 * throws. At design time, or at run time when the license context has no saved key, it asks the
 * provider (as an IFormatResolver) for license text. That text is split at its first CRLF into
 * data and signature, and the signature is checked against an RSA key read from the resource set.
 * The resource set must be assigned through Resources before any check. At run time without a
 * saved key, a second attempt passes the hex public key token of the assembly that called the
 * type's constructor, and that license is accepted only if it names that caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;


namespace SysaVo.ChartFX.Lite.Base
{
  internal struct LicenseManager2
  {
    internal static bool UseJavaLicenseFile = false;

    private static System.Resources.ResourceSet resourceSet;

    /// <summary>
    /// A null context leaves usage at 0, which is LicenseUsageMode.Runtime, so it behaves like run
    /// time with no saved key.
    /// </summary>
    public static ChartLicense ValidateLicense( LicenseContext context, System.Type type, object instance, bool throwOnFailure,
      LicenseProvider provider )
    {
      bool asEval, silent;
      LicenseUsageMode usage;
      string s;

      asEval = true;
      silent = false;

      usage = 0;
      if ( context != null )
        usage = context.UsageMode;

      asEval = usage == LicenseUsageMode.Designtime;

      s = null;
      if ( !asEval )
      {
        if ( context != null )
          s = context.GetSavedLicenseKey( type, null );
        // With no saved key at run time the method falls back to resolving a license, and silent
        // allows the caller-specific retry below.
        if ( s == null )
        {
          silent = usage == LicenseUsageMode.Runtime;
          asEval = true;
        }
      }
      else
        s = null;

      if ( asEval )
      {
        ChartLayoutFlags nErr;
        string licenseData, licenseText;

        nErr = 0;
        // The provider must implement IFormatResolver, because ResolveLicense calls FormatValue on
        // it without a null check.
        licenseText = ResolveLicense( type, provider as IFormatResolver, out licenseData, ref nErr, null );

        string sCreator;

        sCreator = null;

        if ( licenseText == null )
        {
          if ( silent == true )
          {
            StackTrace obj;
            obj = new StackTrace();

            int i;
            // Walks up the call stack to the frame of the licensed type's own constructor; the
            // frame after it (i + 1) is the code that constructed it.
            for ( i = 0; i < obj.FrameCount; i++ )
            {
              StackFrame frame;
              MethodBase mb;

              frame = obj.GetFrame( i );
              mb = frame.GetMethod();
              if ( mb.DeclaringType.Equals( type ) && mb.IsConstructor )
              {
                Assembly callerAssembly;
                AssemblyName callerName;
                byte[] publicKey;
                System.Text.StringBuilder obj0;

                frame = obj.GetFrame( i + 1 );

                callerAssembly = frame.GetMethod().DeclaringType.Assembly;

                callerName = callerAssembly.GetName();

                publicKey = callerName.GetPublicKeyToken();
                // An assembly with no public key token cannot be identified, so sCreator stays
                // null and the retry is skipped.
                if ( publicKey == null )
                  break;

                // Each token byte becomes two lowercase hex digits, so bytes 0xAB, 0x01 give
                // "ab01".
                obj0 = new System.Text.StringBuilder( publicKey.Length );
                for ( i = 0; i < publicKey.Length; i++ )
                  obj0.Append( publicKey[ i ].ToString( "x2", CultureInfo.InvariantCulture ) );

                sCreator = obj0.ToString();

                licenseText = ResolveLicense( type, provider as IFormatResolver, out licenseData, ref nErr, sCreator );
                break;
              }
            }
          }
        }
        if ( licenseText != null )
        {
          ChartLicense license;

          license = new ChartLicense( type, licenseText, asEval, 0 );

          if ( sCreator != null )
          {
            // A caller-bound license counts only if its extra info contains "caller=" plus this
            // exact token; the text is cleared so nothing is saved or reused from it.
            if ( license.extraInfo != null && license.extraInfo.IndexOf( "caller=" + sCreator ) != -1 )
            {
              license.loadedFlags |= ChartLayoutFlags.CallerLicensed;
              license.licenseText = null;
              return license;
            }

            return null;
          }
          else
          {
            // A license bound to some caller is refused when no caller was identified, so it
            // cannot serve as a general license.
            if ( license.extraInfo != null && license.extraInfo.IndexOf( "caller=" ) != -1 )
              return null;

            // Only design-time results are stored, so later run-time validation finds them through
            // GetSavedLicenseKey and skips resolving.
            if ( context != null && usage == LicenseUsageMode.Designtime )
              context.SetSavedLicenseKey( type, licenseText );

            return license;
          }
        }

        if ( throwOnFailure )
        {
          string s4;

          switch ( usage )
          {
            case LicenseUsageMode.Designtime:
            {
              s4 = "Design Time";
              break;
            }
            default:
            {
              s4 = "Run Time";
              break;
            }
          }

          throw new LicenseException( type, instance, "Couldn't get " + s4 + " license for '" + type.FullName + "'" );
        }

        return null;
      }

      // A saved key is wrapped as is; its signature is not checked again on this path.
      return new ChartLicense( type, s, asEval, 0 );
    }

    public static System.Resources.ResourceSet Resources
    {
      set
      {
        resourceSet = value;
      }
    }

    public static object GetResource( string name )
    {
      return resourceSet.GetObject( name );
    }

    /// <summary>
    /// A type prefixes the name with its full name, so type "A.B" and "License.xml" look up
    /// "A.B.License.xml". A null type looks up the bare name.
    /// </summary>
    public static string GetResourceKey( System.Type type, string name )
    {
      string s;
      if ( type != null )
        s = type.FullName + "." + name;
      else
        s = name;
      return ( string ) GetResource( s );
    }

    /// <summary>
    /// Returns LicenseSigner.VerifySignature's code: 0 verified, 2 signature mismatch, 1 any other
    /// failure, with flags set on failure.
    /// </summary>
    private static int VerifyWithKey( string keyName, System.Type type, string data, string signature,
      ref ChartLayoutFlags flags )
    {
      int nErr;

      string s;
      LicenseSigner obj;

      s = GetResourceKey( type, keyName );

      obj = new LicenseSigner( s, 0 );
      nErr = obj.VerifySignature( data, signature, ref flags );
      obj.Dispose();

      return nErr;
    }

    internal static string ParseLicense( System.Type type, string license, out string data, out bool alternate,
      ref ChartLayoutFlags flags )
    {
      int nErr;

      alternate = false;
      // Expected layout is base64 data, CRLF, base64 signature, the same layout
      // LicenseSigner.CreateSignature produces.
      int i = license.IndexOf( "\r\n" );
      if ( i == -1 )
      {
        flags = ChartLayoutFlags.NoSeparator;
        data = null;
        return null;
      }

      data = license.Substring( 0, i );
      string s = license.Substring( i + 2 );

      nErr = VerifyWithKey( UseJavaLicenseFile ? "LicenseJava.xml" : "License.xml", type, data, s, ref flags );
      // Only a signature mismatch (2) tries the alternate key. Flags are reset first so a success
      // there leaves no failure reason, and that key name takes no type prefix.
      if ( nErr == 2 )
      {
        flags = 0;
        alternate = true;
        nErr = VerifyWithKey( "SysaVo.AlternateLicense.xml", null, data, s, ref flags ); 
      }

      if ( nErr != 0 )
        return null;

      // On success the whole text is returned, not just the data part, which comes back through
      // the out parameter.
      return license;
    }
    internal static string ResolveLicense( System.Type type, IFormatResolver resolver, out string data, ref ChartLayoutFlags flags, string creator )
    {
      string s;
      bool alternate;

      // creator is null on the first pass and the caller's token on the retry.
      s = resolver.FormatValue( type, creator, ref flags );

      if ( s == null )
      {
        data = null;
        return null;
      }

      return ParseLicense( type, s, out data, out alternate, ref flags );
    }
  }
}
