/*
 * Turns mouse drags on a slider into a clamped integer value, and manages the chart's legend and
 * toolbar bars. ToggleBar creates a bar through CreateBar (which sets up a toolbar's commands
 * through InitToolBar and GetCommandBar), registers it with InitBar, and keeps the bar type's bit
 * in Frame.ChartKind in step with its visibility. The CommandBar is built lazily and stored on the
 * chart, and one command UI object is shared statically.
 */
namespace SysaVo.ChartFX.Lite {
  using System;
  using System.Drawing;
  using SysaVo.ChartFX;
  using System.Resources;
  using System.Runtime.CompilerServices;
  using SysaVo.ChartFX.Lite.Base;

  internal sealed class Slider {
    public const int Padding = 8;

    internal enum SliderFlags {
      Horizontal = 1,
      Tracking = 2,
      Inverted = 4,
    }

    private Rectangle mBack;
    private Rectangle mThumb;
    private int miOffset;
    private int miBreadth;
    private int miValue;
    private SliderFlags mFlags;
    /// <summary>
    /// Drag origin; values are measured from this origin, not from the last move, so rounding
    /// errors do not add up over a drag.
    /// </summary>
    private int miValueMouseOrig;
    private Point mPtMouseOrig;

    internal bool ContainsPoint(int x, int y) {
      return mThumb.Contains(x, y);
    }

    internal bool UpdateValueFromPosition(int x, int y) {
      bool fHorz = (mFlags & SliderFlags.Horizontal) != 0;
      int iLen = fHorz ? mBack.Width : mBack.Height;
      int iValue;

      if (fHorz) {
        // The pixel delta is scaled by miBreadth over the usable track length; for example, width
        // 103, offset 0, breadth 50 and a 20-pixel drag add 20*50/100 = 10 to the starting value,
        // and integer division truncates.
        iValue = miValueMouseOrig + (((x - mPtMouseOrig.X)*miBreadth)/(iLen - (3 + miOffset)));
      }
      else {
        // On a vertical track, moving up (smaller y) raises the value; Inverted flips the sign.
        int iX = mPtMouseOrig.Y - y;
        if ((mFlags & SliderFlags.Inverted) != 0)
          iX = -iX;
        iValue = miValueMouseOrig + (((iX * miBreadth)/(iLen - (3 + miOffset))));
      }
      // Clamps to 0..miBreadth, and reports a change only if the clamped value differs from the
      // stored one.
      iValue = Math.Min(iValue, miBreadth);
      iValue = Math.Max(iValue, 0);
      bool fChanged = (iValue != miValue);
      miValue = iValue;
      return fChanged;
    }

    internal void Release() {
    }

    internal int Value { get { return miValue; } }

    internal Rectangle TrackBounds { get { return mBack; } }

    internal bool IsHorizontal { get { return (mFlags & SliderFlags.Horizontal) != 0; } }
  }

  internal struct ChartToolbars {

    internal static bool IsBarVisible(IBarClient obj) {
      // A missing client counts as hidden.
      if (obj == null)
        return false;
      return obj.Visible;
    }

    internal static IBar CreateBar(Chart chart, ChartType type) {
      IBarClient client = null;
      ToolBar toolBar = null;
      IBar bar;
      // The new client is also stored on the matching chart property; unhandled types return null
      // before any bar is made.
      switch (type) {
        case ChartType.Legend:
          client = chart.LegendBoxControl = new LegendBoxSeries(true);
          break;
        case ChartType.Tool:
          client = toolBar = chart.ToolBarControl = new ToolBar();
          break;
        case ChartType.SerLegend:
          client = chart.SerLegControl = new LegendBoxSeries(false);
          break;

        default:
          return null;
      };
      bar = new BarControl(client);
      // Only a toolbar client gets a command list.
      if (toolBar != null)
        InitToolBar(chart, toolBar, type);
      return bar;
    }

    internal static void InitBar(Chart chart, IBar bar, bool AddLater) {
      chart.LayoutEngineState.AddBar(bar, AddLater, chart.IsDesignMode);
      // Bars follow the chart's DoubleBuffer setting and have buffering turned off when the chart
      // lacks it.
      if ((chart.ChartTypeFlags & ChartTypeEx.DoubleBuffer) == 0)
        bar.BarEvent(BarEvent.SetDoubleBuffer, false);
    }

    internal static IBar ToggleBar(Chart chart, bool bAdd, bool bVisible, 
      IBarClient barClient, ChartType type) {
      IBar bar;
      if (bAdd) {
        if (barClient == null) {
          bar = CreateBar(chart, type);
          if (bar == null)
            return null;

          // The bar id is the ChartType value.
          bar.BarId = (int)type;
          bar.Visible = bVisible;
          InitBar(chart, bar, true);
        }
        else {
          bar = barClient.Bar;
          bar.Visible = bVisible;
          // An existing bar is already registered, so clearing bAdd keeps it from being added to
          // the visible bars again.
          bAdd = false;
        }
      }
      else {
        if (barClient != null)
          barClient.Visible = false;
        bar = null;
        SeriesSettings settings = chart.Frame;
        // Removing clears the type's ChartKind bit, though bVisible set to true puts it back
        // below.
        settings.ChartKind &= ~(type);
      }

      if (bVisible) {
        chart.Frame.ChartKind |= (type);
        if (bAdd) {
          chart.LayoutEngineState.AddVisibleBar(bar);
        }
      }

      // Reached on every path except the early return when no bar could be created.
      chart.DisplayInfoState.RequestUpdate(SetPropFlag.ToolOther);

      return bar;
    }

    internal static void SerializeLegend(Chart chart, IPersistBase persist, bool fIn, 
      string name, IBarClient client, ChartType type) {
      IBar bar = null;
      // An existing client supplies its bar; when fIn is false and the name can be serialized, a
      // hidden bar is created first; otherwise null is serialized.
      if (client != null) {
        bar = client.Bar;
      }
      else if (!fIn && persist.CanSerialize(name)) {
        bar = ToggleBar(chart, true, false, client, type);
      }
      persist.Serialize(name, bar, "LegendBox", ObjFlags.None);
    }

    internal static Command GetCommand(ICommandBar bar, Gallery gtype) {
      // Maps a gallery to a command position; for example, a Gallery value of 1 gives position 44.
      return bar.GetCommandFromPos((int)gtype - 1 + 44);
    }

    internal static void EnsureCommandUI() {
      if (CommandBar.CmdUI == null) {
        CommandBar.CmdUI = new CommandMenuUI();
      }
    }

    internal static CommandBar GetCommandBar(Chart chart, bool RebuildCmdColl) {
      // Rebuilds when asked or when no CommandBar exists yet; the existing CommandBar and ToolHost
      // objects are reused and reinitialized from the "Tools.Commands" resources.
      if (RebuildCmdColl || chart.ToolCommands == null) {
        EnsureCommandUI();
        ResourceSet rs = chart.LoadResourceSet("Tools.Commands", null);
        if (chart.ToolCommands == null)
          chart.ToolCommands = new CommandBar();
        CommandBar bar = chart.ToolCommands;
        if (chart.ToolHost == null)
          chart.ToolHost = new ChartCommandHandler(chart);
        ((ICommandBar)bar).Init(rs, 0x10, 0x7300, 0x75FF, 0x7500);

        chart.ToolHost.UpdateCommandStates(SetPropFlag.ToolAll);

        // A fill object, if any, is told about the new command bar.
        if (chart.Frame.Fill != null) 
           chart.Frame.Fill.OnCommandBarCreated(chart.Frame.Dimensions);
      }
      return chart.ToolCommands;
    }

    private static void InitToolBar(Chart chart, ToolBar toolBar, 
      ChartType type) {
      // Makes sure chart.ToolCommands exists before it is assigned to the toolbar below.
      GetCommandBar(chart, false);

      int[] idList;
      switch (type) {
        case ChartType.Tool:
          idList = new int[] { 29464, -1, 29539, 29445, 29447, 29524, 29522, 29523, -1, 29526, 29532, 29469, 29459 };
          break;
        case ChartType.Menu:
          toolBar.ShowImages = false;
          idList = new int[] { 29473, 29460, 29474, 29461, 29475 };
          break;
        // Other types pass a null id list to Init.
        default:
          idList = null;
          break;
      } // switch

      toolBar.Commands = chart.ToolCommands;
      ((IToolBar)toolBar).Init(idList);
    }

    internal static void ReservedHook(Chart chart, IGalleryHandler handler) {
    }
  }
}
