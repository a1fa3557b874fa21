/*
 * Holds a 49-color table plus index maps for 16 series slots and 22 chart elements, read from a
 * binary .pal resource. A palette file starts with 49 RGB triples, followed by variant records.
 * Each record has one leading byte, a name ended by '.', and 38 index bytes (16 series, then 22
 * elements). ResolveColor and GetSeriesColor map through these indexes, and indexes from 245 to
 * 255 name system colors. Serialization stores the full arrays for a user palette, and only the
 * name otherwise.
 */
using System;
using System.Drawing;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
  internal sealed class ColorPalette : IPersistable
  {
    private const short SeriesColorCount = 16;
    private const short ColorCount = 49;

    private Color[] colors;
    private byte[] seriesIndexes;
    private byte[] elementIndexes;
    private string paletteName;
    internal bool UserPalette;

    public ColorPalette()
    {
    }
    public ColorPalette( string sName )
    {
      LoadPalette( sName );
    }

    /// <summary>
    /// A named palette is rebuilt from its resource on load; a user palette is saved and restored
    /// as its three raw arrays.
    /// </summary>
    void IPersistable.Serialize( bool saving, IPersistBase persist )
    {
      persist.Serialize( "User", ref UserPalette, false );
      if ( UserPalette )
      {
        colors = ( Color[] )persist.Serialize( "Colors", colors, null, ObjFlags.Array );
        seriesIndexes = ( byte[] )persist.Serialize( "Series", seriesIndexes, null, ObjFlags.Array );
        elementIndexes = ( byte[] )persist.Serialize( "Elem", elementIndexes, null, ObjFlags.Array );
      }
      else
      {
        persist.Serialize( "Name", ref paletteName, string.Empty );
        if ( !saving )
          LoadPalette( paletteName );
      }
    }
    public string PaletteName
    {
      get
      {
        return paletteName;
      }
    }
    /// <summary>
    /// Only Color.Empty is resolved. An index below 49 picks from the table, 245 through 255 map to
    /// system colors (249 and 248 drop to Control under high contrast), and any other index gives
    /// black.
    /// </summary>
    public Color ResolveColor( ElementColor element, Color color )
    {
      if ( color == Color.Empty )
      {
        byte index;
        index = elementIndexes[ ( int ) element ];
        if ( index < ColorCount )
          return colors[ ( int ) index ];
        switch ( index )
        {
          case 255:
          {
            return Color.Transparent;
          }
          case 254:
          {
            return SystemColors.Window;
          }
          case 253:
          {
            return SystemColors.Control;
          }
          case 252:
          {
            return SystemColors.ControlDark;
          }
          case 251:
          {
            return SystemColors.WindowText;
          }
          case 250:
          {
            return SystemColors.ControlText;
          }
          case 249:
          {
            if ( System.Windows.Forms.SystemInformation.HighContrast )
              return SystemColors.Control;
            return SystemColors.ControlLight;
          }
          case 248:
          {
            if ( System.Windows.Forms.SystemInformation.HighContrast )
              return SystemColors.Control;
            return SystemColors.ControlLightLight;
          }
          case 247:
          {
            return SystemColors.ControlDarkDark;
          }
          case 246:
          {
            return SystemColors.ActiveCaption;
          }
          case 245:
          {
            return SystemColors.ActiveCaptionText;
          }
        }
        return Color.Black;
      }
      return color;
    }
    public Color GetSeriesColor( int series )
    {
      if ( series < 0 )
        return Color.Empty;
      // Series numbers wrap over the 16 slots, so series 17 uses slot 1.
      return colors[ seriesIndexes[ series % SeriesColorCount ] ];
    }
    public Color[] Colors
    {
      get
      {
        return colors;
      }
    }

    private byte[] LoadPaletteData( string name, out string variant )
    {
      string fileName;
      byte[] data;
      // "Name.Variant" splits at the last dot into file "Name.pal" and variant "Variant"; a name
      // without a dot selects the first variant.
      int dot = name.LastIndexOf( '.' );
      if ( dot == -1 )
      {
        variant = null;
        fileName = name;
      }
      else
      {
        fileName = name.Substring( 0, dot );
        variant = name.Substring( dot + 1 );
      }
      data = ( byte[] )RenderUtils.GetChartResource( fileName + ".pal", true );
      if ( data == null )
      {
        try
        {
          string[] parts;
          System.Resources.ResourceSet resourceSet;
          // Fallback form is "resourceBase|resourceName|variant". It reads the palette bytes from
          // a resource set file and marks the palette as user-defined; a missing file or non-byte
          // data leaves data null.
          parts = name.Split( '|' );
          if ( parts.Length >= 2 )
          {
            if ( parts.Length >= 3 )
              variant = parts[ 2 ];
            else
              variant = null;

            resourceSet = new System.Resources.ResourceSet( parts[ 0 ] );
            data = ( byte[] )RenderUtils.LookupResource( resourceSet, parts[ 1 ], true );

            UserPalette = true;

            resourceSet.Close();
          }
        }
        catch ( System.IO.FileNotFoundException )
        {
        }
        catch ( InvalidCastException )
        {
        }
      }
      return data;
    }
    /// <summary>
    /// A failed name falls back to "Default", and TryLoadPalette sets paletteName to whichever name
    /// it tried last.
    /// </summary>
    private void LoadPalette( string name )
    {
      if ( !TryLoadPalette( name ) )
        TryLoadPalette( "Default" );
    }
    private bool TryLoadPalette( string name )
    {
      int i, pos;
      string variant;
      byte[] data;
      Color[] newColors;

      paletteName = name;

      data = LoadPaletteData( name, out variant );
      if ( data == null )
        return false;

      // 49 triples consume bytes 0 to 146, leaving pos at 147, the first variant record.
      colors = newColors = new Color[ ColorCount ];
      i = pos = 0;
      for (; i < ColorCount; i++ )
      {
        ref Color p = ref newColors[ i ];
        p = Color.FromArgb( data[ pos ], data[ pos + 1 ], data[ pos + 2 ] );

        pos += 3;
      }

      System.Text.StringBuilder obj;
      int dataLength;

      dataLength = data.Length;
      obj = new System.Text.StringBuilder( 20 /*capacity*/ );
      for ( ; ; )
      {
        obj.Length = 0;

        // Skips the record's leading byte; running past the end means the requested variant does
        // not exist.
        pos++;
        if ( pos > dataLength )
          return false;

        while ( pos < dataLength && data[ pos ] != '.' )
        {
          obj.Append( ( char ) data[ pos ] );

          pos++;
        }
        pos++;

        if ( variant == null
        || string.Compare( obj.ToString(), variant, true, System.Globalization.CultureInfo.InvariantCulture ) == 0 )
          break;

        // A non-matching name skips its 38 index bytes; the loop's next increment skips the
        // following record's leading byte.
        pos += 38;
      }

      seriesIndexes = new byte[ SeriesColorCount ];
      for ( i = 0; i < SeriesColorCount; i++ )
      {
        seriesIndexes[ i ] = data[ pos ];
        pos++;
      }

      // Element indexes fill bytes 16 through 37 of the chosen record's index block.
      short nLimit = 22;
      elementIndexes = new byte[ nLimit ];
      for ( i = 0; i < nLimit; i++ )
      {
        elementIndexes[ i ] = data[ pos ];
        pos++;
      }
      return true;
    }
    
    internal void ListPaletteNames( string name, System.Collections.ArrayList names )
    {
      string variant;
      byte[] data;
      data = LoadPaletteData( name, out variant );
      if ( data == null )
        return;

      {
        int j, k;
        k = data.Length;
        // Starts after the 147 color bytes. Each step of 39 skips the '.' and 38 index bytes, and
        // j++ skips the leading byte, so every variant is added as "name.variant".
        j = 147;
        System.Text.StringBuilder s0 = new System.Text.StringBuilder( 20 /*capacity*/ );
        for ( ; j < k; j += 39 )
        {
          s0.Length = 0;
          j++;
          for ( ; j < k && data[ j ] != '.'; j++ )
            s0.Append( ( char ) data[ j ] );
          names.Add( name + "." + s0.ToString() );
        }
      }
    }
  }
}
