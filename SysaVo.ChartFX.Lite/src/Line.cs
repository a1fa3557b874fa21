/*
 * Line keeps a stroke's dash style, color, width and caps in a LineInfo value, which persistence
 * and pen creation also read. Once a display info is attached through the constructor or
 * SetDisplayInfo, every setter asks it to repaint, and the Color getter resolves the stored color
 * through GetElementColor with the line's ElementColor. Without one, setters only store and Color
 * returns the stored value. CreatePen turns the current settings into a GDI+ Pen, and Clone copies
 * the LineInfo value while sharing the display info reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;

namespace SysaVo.ChartFX.Lite
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Line : MarshalByRefObject, IPersistable, IRequiresDisplayInfo
	{
		internal IDisplayInfo DisplayInfo;

		internal ElementColor ElementColor;

		internal LineInfo LineInfo;

		/// <summary>
		/// With no display info attached, setters store without repainting; Width starts at 1 to
		/// match its DefaultValue attribute.
		/// </summary>
		public Line()
		{
			LineInfo = default(LineInfo);
			LineInfo.Width = 1;
		}

		public Line(IDisplayInfo displayInfo, ElementColor clr)
		{
			LineInfo = default(LineInfo);
			DisplayInfo = displayInfo;
			ElementColor = clr;
			LineInfo.Width = 1;
		}

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo displayInfo)
		{
			DisplayInfo = displayInfo;
		}

		protected void SetDisplayInfo(IDisplayInfo displayInfo)
		{
			DisplayInfo = displayInfo;
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Line.Style")]
		[DefaultValue(DashStyle.Solid)]
		public DashStyle Style
		{
			get
			{
				return LineInfo.DashStyle;
			}
			set
			{
				LineInfo.DashStyle = value;
				if (DisplayInfo != null)
				{
					DisplayInfo.Repaint();
				}
			}
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Line.Color")]
		public Color Color
		{
			get
			{
				// Detached lines return the raw stored color; attached ones let the display info
				// combine it with ElementColor.
				if (DisplayInfo == null)
				{
					return LineInfo.Color;
				}
				return DisplayInfo.GetElementColor(ElementColor, LineInfo.Color);
			}
			set
			{
				LineInfo.Color = value;
				if (DisplayInfo != null)
				{
					DisplayInfo.Repaint();
				}
			}
		}

		[EldevexDescription("Line.Width")]
		[NotifyParentProperty(true)]
		[DefaultValue(1)]
		public int Width
		{
			get
			{
				return LineInfo.Width;
			}
			set
			{
				LineInfo.Width = value;
				if (DisplayInfo != null)
				{
					DisplayInfo.Repaint();
				}
			}
		}

		[DefaultValue(LineCap.Flat)]
		[NotifyParentProperty(true)]
		[EldevexDescription("Line.StartCap")]
		public LineCap StartCap
		{
			get
			{
				return LineInfo.StartCap;
			}
			set
			{
				LineInfo.StartCap = value;
				if (DisplayInfo != null)
				{
					DisplayInfo.Repaint();
				}
			}
		}

		[EldevexDescription("Line.EndCap")]
		[DefaultValue(LineCap.Flat)]
		[NotifyParentProperty(true)]
		public LineCap EndCap
		{
			get
			{
				return LineInfo.EndCap;
			}
			set
			{
				LineInfo.EndCap = value;
				if (DisplayInfo != null)
				{
					DisplayInfo.Repaint();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColor()
		{
			// The color is persisted only when it differs from Color.Empty.
			return LineInfo.Color != Color.Empty;
		}

		void IPersistable.Serialize(bool saving, IPersistBase pers)
		{
			Serialize(saving, pers);
		}

		protected void Serialize(bool saving, IPersistBase pers)
		{
			LineInfo.Serialize(saving, pers);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Pen CreatePen(Color clr)
		{
			// An empty clr falls back to the Color property, which is resolved through the display
			// info when one is attached; the caller owns the returned Pen and disposes it.
			return new Pen((clr == Color.Empty) ? Color : clr, LineInfo.Width)
			{
				DashStyle = LineInfo.DashStyle,
				StartCap = LineInfo.StartCap,
				EndCap = LineInfo.EndCap
			};
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Line Clone()
		{
			// MemberwiseClone copies the LineInfo value, so the clone's style edits stay separate,
			// but it repaints through the same display info.
			return (Line)MemberwiseClone();
		}
	}
}
