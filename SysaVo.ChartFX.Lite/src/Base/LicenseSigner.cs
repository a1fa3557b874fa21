/*
 * Wraps an RSACryptoServiceProvider to sign data and to verify base64 SHA-1 signatures;
 * verification is what license parsing uses. A provider comes from the default constructor, or
 * else from a named container in the machine key store. When both fail and RegistryKeyPath is set,
 * numbered container names with a fixed prefix are tried, and the name that works is written to
 * the registry. Keys are loaded from an XML string or file, and Dispose clears the key.
 */
using System;
using System.IO;
using System.Resources;
using System.Security.Cryptography;

namespace SysaVo.ChartFX.Lite.Base
{
  internal sealed class LicenseSigner : IDisposable
  {
    /// <summary>
    /// Stays null unless set elsewhere, which turns off the container-renaming fallback in
    /// AcquireProvider.
    /// </summary>
    internal static string RegistryKeyPath = null;
    internal static string KeyContainerName = "SysaVo_ChartFX";
    private const string KeyContainerPrefix = "__##cfx__";
    private RSACryptoServiceProvider rsa;

    /// <summary>
    /// Returns null only when both the default and the container-based construction throw.
    /// PersistKeyInCsp is turned off so a named container is not left holding the key, and a
    /// failure there is ignored.
    /// </summary>
    private static RSACryptoServiceProvider CreateProvider()
    {
      System.Security.Cryptography.CspParameters cparams =
        new CspParameters();
      cparams.KeyContainerName = KeyContainerName; // Key container name
      cparams.Flags = System.Security.Cryptography.CspProviderFlags.UseMachineKeyStore;
      RSACryptoServiceProvider provider;

      try
      {
        provider = new RSACryptoServiceProvider();
      }
      catch
      {
        try
        {
          provider = new RSACryptoServiceProvider( cparams );
        }
        catch
        {
          return null;
        }
      }

      try
      {
        provider.PersistKeyInCsp = false;
      }
      catch
      {
      }

      return provider;
    }
    /// <summary>
    /// Records the container name under HKLM at RegistryKeyPath. A missing key or denied write
    /// access is swallowed, and the key is closed only if it opened.
    /// </summary>
    private static void StoreContainerName()
    {
      Microsoft.Win32.RegistryKey key = null;

      try
      {
        key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( RegistryKeyPath, true /*writable*/ );
        key.SetValue( "CryptoKeyName", KeyContainerName );
      }
      catch
      {
      }

      if ( key != null )
        key.Close();
    }
    private static RSACryptoServiceProvider AcquireProvider()
    {
      RSACryptoServiceProvider obj;
      obj = CreateProvider();
      if ( obj != null )
        return obj;

      if ( RegistryKeyPath == null )
        return null;

      int idx;

      idx = 0;
      // A prefixed name has its numeric suffix bumped, so "__##cfx__7" gives 8; int.MaxValue wraps
      // to 1, and a suffix that does not parse leaves idx at 0.
      if ( KeyContainerName.StartsWith( KeyContainerPrefix ) )
      {
        try
        {
          idx = int.Parse( KeyContainerName.Substring( 9 /*KeyContainerPrefix.Length*/ ) );
          if ( idx == int.MaxValue )
            idx = 1;
          else
            idx++;
        }
        catch
        {
        }
      }

      KeyContainerName = string.Format( "{0}{1}", KeyContainerPrefix, idx );
      obj = CreateProvider();
      if ( obj != null )
      {
        StoreContainerName();
        return obj;
      }

      // A random suffix is tried only when no numbered name was derived, giving one last container
      // name before giving up.
      if ( idx == 0 )
      {
        System.Random rnd;
        rnd = new System.Random();

        KeyContainerName = string.Format( "{0}{1}", KeyContainerPrefix, rnd.Next() );
        obj = CreateProvider();
        if ( obj != null )
        {
          StoreContainerName();
          return obj;
        }
      }
      return null;
    }

    private static string ReadFile( string path )
    {
      System.IO.StreamReader reader;
      string s;
      reader = File.OpenText( path );
      s = reader.ReadToEnd();
      reader.Close();
      return s;
    }
    /// <summary>
    /// A null provider and malformed XML both end in the catch, so the result is null in either
    /// case.
    /// </summary>
    private static RSACryptoServiceProvider ProviderFromXml( string xml )
    {
      RSACryptoServiceProvider obj;
      obj = AcquireProvider();

      try
      {
        obj.FromXmlString( xml );
        return obj;
      }
      catch
      {
      }

      return null;
    }
    private static RSACryptoServiceProvider ProviderFromFile( string path )
    {
      string xml;
      xml = ReadFile( path );
      return ProviderFromXml( xml );
    }

    /// <summary>
    /// ToXmlString(false) writes only the public parameters; ToXmlString(true) also writes the
    /// private ones.
    /// </summary>
    private static void WriteKeys( RSACryptoServiceProvider provider, string publicPath, string privatePath )
    {
      System.IO.StreamWriter f;
      f = File.CreateText( publicPath );
      f.Write( provider.ToXmlString( false ) );
      f.Close();

      f = File.CreateText( privatePath );
      f.Write( provider.ToXmlString( true ) );
      f.Close();
    }

    public void Dispose()
    {
      if ( rsa != null )
        rsa.Clear();
    }

    public LicenseSigner()
    {
      rsa = AcquireProvider();
    }
    public LicenseSigner( string sFull )
    {
      rsa = ProviderFromFile( sFull );
    }
    public LicenseSigner( string sXML, int nUnused )
    {
      rsa = ProviderFromXml( sXML );
    }

    public void SaveKeys( string publicPath, string privatePath )
    {
      WriteKeys( rsa, publicPath, privatePath );
    }
    /// <summary>
    /// Output is the optional base64 data, a CRLF, then the base64 SHA-1 RSA signature, which
    /// ParseLicense splits at the CRLF.
    /// </summary>
    public string CreateSignature( byte[] data, bool includeData )
    {
      System.Security.Cryptography.SHA1CryptoServiceProvider sha1;
      byte[] signedBytes;
      string base64SignedData, base64Data;

      sha1 = new SHA1CryptoServiceProvider();
      signedBytes = rsa.SignData( data, sha1 );

      {
        StringWriter text;
        text = new StringWriter( System.Globalization.CultureInfo.CurrentCulture );

        base64SignedData = Convert.ToBase64String( signedBytes );
        if ( includeData == true )
        {
          base64Data = Convert.ToBase64String( data );
          text.Write( base64Data );
          text.Write( "\r\n" );
        }

        text.Write( base64SignedData );
        text.Close();
        sha1.Clear();
        return text.ToString();
      }
    }
    public string SignStream( System.IO.Stream stream, bool includeData )
    {
      int nLen;
      byte[] buff;

      // Reads the entire stream from position 0, so the stream must be seekable and its length
      // must fit in an int.
      nLen = ( int ) stream.Length;
      buff = new Byte[ nLen ];
      stream.Position = 0;
      stream.Read( buff, 0, nLen );

      return this.CreateSignature( buff, includeData );
    }

    /// <summary>
    /// data is the base64 of the signed bytes. Returns 0 when verified, 2 when the signature does
    /// not match, and 1 for bad base64, no hash provider, no key, or an exception. flags is written
    /// only on failure.
    /// </summary>
    public int VerifySignature( string data, string signatureText, ref ChartLayoutFlags flags )
    {
      byte[] s1, signature;
      System.Security.Cryptography.SHA1CryptoServiceProvider sha1;
      try
      {
        s1 = Convert.FromBase64String( data );
        signature = Convert.FromBase64String( signatureText );
      }
      catch
      {
        flags = ChartLayoutFlags.BadEncoding;
        return 1;
      }

      try
      {
        sha1 = new SHA1CryptoServiceProvider();
      }
      catch
      {
        flags = ChartLayoutFlags.NoHashProvider;
        return 1;
      }

      int nErr = 0;
      byte[] hashbytes;

      {
        bool verified;

        if ( rsa == null )
        {
          flags = ChartLayoutFlags.NoKey;
          nErr = 1;
        }
        else
        {
          try
          {
            hashbytes = sha1.ComputeHash( s1 );
            // The OID names SHA-1 as the hash algorithm, which must match the SHA-1 hash computed
            // just above.
            verified = rsa.VerifyHash( hashbytes, "1.3.14.3.2.26", signature );
            if ( verified == true )
              nErr = 0;
            else
            {
              flags = ChartLayoutFlags.BadSignature;
              nErr = 2;
            }
          }
          catch
          {
            flags = ChartLayoutFlags.VerifyError;
            nErr = 1;
          }
        }
      }

      sha1.Clear();
      return nErr;
    }
  }
}
