/*
 * Draws and measures one- and two-pixel bevelled borders for chart adornments. DefaultBorder turns
 * its BorderType and the adornment item into a core type and a set of edges. BorderPainter paints
 * those edges and shrinks the rectangle by the pixels they consume. RecalcLayout runs the same
 * shrinking without painting, so layout matches what Draw covers. DefaultBorderConverter lets the
 * designer write a constructor call for a border. The colour resolves through the host once a host
 * is attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;

namespace SysaVo.ChartFX.Lite.Base
{
	public class DefaultBorderConverter : TypeConverter
	{
		#region TypeConverter
		/// <summary>
		/// InstanceDescriptor conversion lets designer code serialization create the border with a
		/// constructor call.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(InstanceDescriptor)) 
				return true;
			
			return base.CanConvertTo(context, destinationType);
		}

		

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
		{		
			if (destinationType == typeof(InstanceDescriptor)) 
			{
				DefaultBorder border = (DefaultBorder)value;
				Color color = border.Color;
				// A border with no colour of its own uses the one-argument constructor, so the
				// generated code contains neither Color.Empty nor the host's colour.
				if(!border.ShouldSerializeColor())
				{
					System.Reflection.ConstructorInfo ctor = typeof(DefaultBorder).GetConstructor(new Type[] { typeof(BorderType) });
				
					return new InstanceDescriptor(ctor, new object[] 
						{
							border.m_bt
						});
				}
				else
				{
					System.Reflection.ConstructorInfo ctor = typeof(DefaultBorder).GetConstructor(new Type[] { typeof(BorderType), typeof(Color) });
				
					return new InstanceDescriptor(ctor, new object[] 
						{
							border.m_bt,
							color
						});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);		
		}

		/// <summary>
		/// Exposes the border's own properties so it expands in a property grid.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute [] attributes) 
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		#endregion

	}

	internal struct BorderPainter
	{
		/// <summary>
		/// Each Outer or Inner layer costs one pixel. A full Rect shrinks all four sides. Otherwise
		/// left and top move the origin in, while right and bottom only reduce size unless bMove
		/// also shifts the origin. Shrinking an empty rectangle with bMove therefore gives the
		/// thickness as a negative size.
		/// </summary>
		public static void ShrinkRect(ref Rectangle r, BorderCoreType bct, BorderCoreFlag bcf, bool bMove)
		{
			int n = 0;
			if((bct & BorderCoreType.Outer) != 0)
				n++;
			if((bct & BorderCoreType.Inner) != 0)
				n++;

			if((bcf & BorderCoreFlag.Rect) == BorderCoreFlag.Rect)
			{
				r.Inflate(-n, -n);
				return;
			}

			if((bcf & BorderCoreFlag.Left) != 0)
			{
				r.X += n;
				r.Width -= n;
			}
			if((bcf & BorderCoreFlag.Top) != 0)
			{
				r.Y += n;
				r.Height -= n;
			}

			// flat borders only take the left/top edges
			if((bct & BorderCoreType.Flat) == 0)
			{
				if((bcf & BorderCoreFlag.Right) != 0)
				{
					if(bMove)
						r.X += n;
					r.Width -= n;
				}
				if((bcf & BorderCoreFlag.Bottom) != 0)
				{
					if(bMove)
						r.Y += n;
					r.Height -= n;
				}
			}
		}

		/// <summary>
		/// Raised uses light over dark shadow, and sunken uses shadow over light. Other outer
		/// styles paint one colour on all edges. A null gx only shrinks the rectangle, which allows
		/// measuring.
		/// </summary>
		internal static void DrawOuterBorder(IGraphicsEx gx, ref Rectangle r, BorderCoreType bct, BorderCoreFlag bcf, Color clr, Color clrShadow, Color clrDarkShadow, Color clrLight, Color clrHighlight)
		{
			Color clrTopLeft, clrBottomRight;

			if((bct & BorderCoreType.RaisedOuter) == BorderCoreType.RaisedOuter)
			{
				clrTopLeft = clrLight;
				clrBottomRight = clrDarkShadow;
			}
			else if((bct & BorderCoreType.SunkenOuter) == BorderCoreType.SunkenOuter)
			{
				clrTopLeft = clrShadow;
				clrBottomRight = clrLight;
			}
			else
			{
				if((bct & BorderCoreType.DarkOuter) == BorderCoreType.DarkOuter)
					clrTopLeft = clrShadow;
				else if((bct & BorderCoreType.LightOuter) == BorderCoreType.LightOuter)
					clrTopLeft = clrLight;
				else
					clrTopLeft = clr;
				clrBottomRight = clrTopLeft;
			}

			if(gx != null)
				FillBorderEdges(gx, r, clrTopLeft, clrBottomRight, bcf, bct);

			ShrinkRect(ref r, BorderCoreType.Outer, bcf, false);
		}

		/// <summary>
		/// The top-left edge takes the highlight under a raised outer layer. Otherwise a non-raised
		/// inner layer gets the highlight on its bottom-right edge when the outer layer is sunken.
		/// </summary>
		internal static void DrawInnerBorder(IGraphicsEx gx, ref Rectangle r, BorderCoreType bct, BorderCoreFlag bcf, Color clr, Color clrShadow, Color clrDarkShadow, Color clrLight, Color clrHighlight)
		{
			Color clrTopLeft, clrBottomRight;

			if((bct & BorderCoreType.RaisedInner) == BorderCoreType.RaisedInner)
			{
				clrTopLeft = (bct & BorderCoreType.RaisedOuter) == BorderCoreType.RaisedOuter? clrHighlight: clrLight;
				clrBottomRight = clrShadow;
			}
			else
			{
				clrTopLeft = clrDarkShadow;
				clrBottomRight = (bct & BorderCoreType.SunkenOuter) == BorderCoreType.SunkenOuter? clrHighlight: clrLight;
			}

			if(gx != null)
				FillBorderEdges(gx, r, clrTopLeft, clrBottomRight, bcf, bct);

			ShrinkRect(ref r, BorderCoreType.Inner, bcf, false);
		}

		/// <summary>
		/// Bevel colours are derived from clr. The work is done on a copy, and r receives the
		/// shrunk rectangle only when Adjust is set.
		/// </summary>
		public static void DrawBorder(IGraphicsEx gx, ref Rectangle r, BorderCoreType bct, BorderCoreFlag bcf, Color clr, bool bUnused)
		{
			Color clrShadow, clrDarkShadow, clrLight, clrHighlight;
			ColorShading.GetBevelColors(clr, out clrShadow, out clrDarkShadow, out clrLight, out clrHighlight);

			Rectangle rWork = r;

			// Swap paints the inner layer first. With both layers present, the work rectangle is
			// narrowed by one pixel along the drawn edges during the inner pass and restored
			// before the outer pass.
			if((bcf & BorderCoreFlag.Swap) != 0)
			{
				// inner first, then outer
				if((bct & BorderCoreType.Inner) != 0)
				{
					if((bct & BorderCoreType.Outer) != 0)
					{
						if((bcf & BorderCoreFlag.Left) != 0)
							rWork.Inflate(0, -1);
						else
							rWork.Inflate(-1, 0);
					}

					DrawInnerBorder(gx, ref rWork, bct, bcf, clr, clrShadow, clrDarkShadow, clrLight, clrHighlight);

					if((bct & BorderCoreType.Outer) != 0)
					{
						if((bcf & BorderCoreFlag.Left) != 0)
							rWork.Inflate(0, 1);
						else
							rWork.Inflate(1, 0);
					}
				}

				if((bct & BorderCoreType.Outer) != 0)
					DrawOuterBorder(gx, ref rWork, bct, bcf, clr, clrShadow, clrDarkShadow, clrLight, clrHighlight);
			}
			else
			{
				if((bct & BorderCoreType.Outer) != 0)
					DrawOuterBorder(gx, ref rWork, bct, bcf, clr, clrShadow, clrDarkShadow, clrLight, clrHighlight);
				if((bct & BorderCoreType.Inner) != 0)
					DrawInnerBorder(gx, ref rWork, bct, bcf, clr, clrShadow, clrDarkShadow, clrLight, clrHighlight);
			}

			if((bcf & BorderCoreFlag.Middle) != 0)
			{
				Brush br = new SolidBrush(clr);
				gx.FillRectangle(br, rWork);
				br.Dispose();
			}

			if((bcf & BorderCoreFlag.Adjust) != 0)
				r = rWork;
		}

		/// <summary>
		/// Each edge is one pixel thick. The bottom edge is one pixel wider so the bottom-right
		/// corner takes its colour. For r=(0,0,10,5): left (0,0,1,4), top (0,0,9,1), right
		/// (9,0,1,4), bottom (0,4,10,1).
		/// </summary>
		internal static void FillBorderEdges(IGraphicsEx gx, Rectangle r, Color clrTopLeft, Color clrBottomRight, BorderCoreFlag bcf, BorderCoreType bct)
		{
			Brush brTopLeft = new SolidBrush(clrTopLeft);
			Brush brBottomRight = new SolidBrush(clrBottomRight);

			int nLeft = r.X;
			int nTop = r.Y;
			int nRight = r.Right - 1;
			int nBottom = r.Bottom - 1;
			int cx = r.Width - 1;
			int cy = r.Height - 1;

			if((bcf & BorderCoreFlag.Rect) == BorderCoreFlag.Rect)
			{
				gx.FillRectangle(brTopLeft, nLeft, nTop, 1, cy);
				gx.FillRectangle(brTopLeft, nLeft, nTop, cx, 1);
				gx.FillRectangle(brBottomRight, nRight, nTop, 1, cy);
				gx.FillRectangle(brBottomRight, nLeft, nBottom, cx + 1, 1);
			}
			else
			{
				if((bcf & BorderCoreFlag.Left) != 0)
				{
					// Swap exchanges opposite coordinates, so the top-left colour lands on the
					// right or bottom line. Any later right or bottom edge then moves to the other
					// side.
					if((bcf & BorderCoreFlag.Swap) != 0)
					{
						int nTemp = nLeft;
						nLeft = nRight;
						nRight = nTemp;
					}
					gx.FillRectangle(brTopLeft, nLeft, nTop, 1, cy);
				}

				if((bcf & BorderCoreFlag.Top) != 0)
				{
					if((bcf & BorderCoreFlag.Swap) != 0)
					{
						int nTemp = nTop;
						nTop = nBottom;
						nBottom = nTemp;
					}
					gx.FillRectangle(brTopLeft, nLeft, nTop, cx, 1);
				}

				if((bct & BorderCoreType.Flat) == 0)
				{
					if((bcf & BorderCoreFlag.Right) != 0)
						gx.FillRectangle(brBottomRight, nRight, nTop, 1, cy);
					if((bcf & BorderCoreFlag.Bottom) != 0)
						gx.FillRectangle(brBottomRight, nLeft, nBottom, cx + 1, 1);
				}
			}

			brTopLeft.Dispose();
			brBottomRight.Dispose();
		}
	}
}

namespace SysaVo.ChartFX.Lite
{
	#region DefaultBorder

	[TypeConverter(typeof(DefaultBorderConverter))]
	public sealed class DefaultBorder : MarshalByRefObject, IAdornment, IDisposable, IPersistable
	{
		/// <summary>
		/// Core type source: only BorderType.Color produces visible layers.
		/// </summary>
		internal BorderType m_bt;
		/// <summary>
		/// Color.Empty means no colour of its own; drawing then uses info.clrExternal.
		/// </summary>
		Color m_clr;
		/// <summary>
		/// Only persistence changes this flag; it decides how InternalRectBorder combines the two
		/// border types.
		/// </summary>
		bool m_bInternalOpposite;
		/// <summary>
		/// Set by the host through IAdornment.Host; null while detached.
		/// </summary>
		IAdornmentHost m_host;

		public DefaultBorder() : this(BorderType.Color)
		{
		}

		public DefaultBorder(BorderType type, Color clr)
		{
			m_bt = type;
			m_clr = clr;
			m_bInternalOpposite = false;
		}

		public DefaultBorder(BorderType type) : this(type, Color.Empty)
		{
		}

		/// <summary>
		/// One call per field both reads and writes; default values match the constructor defaults.
		/// </summary>
		void IPersistable.Serialize(bool b, IPersistBase d)
		{
			m_bt = (BorderType)d.Serialize("Type", m_bt, BorderType.Color);
			d.Serialize("Color", ref m_clr, Color.Empty);
			d.Serialize("InternalOpposite", ref m_bInternalOpposite, false);
		}

		#region DefaultBorder

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string AssemblyName
		{
			get{
				return "ChartFX.Base";
			}
			set{
			}
		}

		[EldevexDescription("DefaultBorder.Type"), DefaultValue(BorderType.Color)]
		public BorderType Type
		{
			get{
				return m_bt;}
			// Type decides the core type and thus the pixels consumed in RecalcLayout, whereas
			// colour only affects painting.
			set{
				m_bt = value;
				if(m_host != null)
					m_host.OnAdornmentDirty(true, true);
			}
		}


		[EldevexDescription("DefaultBorder.Color")]
		public Color Color
		{
			// With a host, the stored colour is passed through the host's ambient mapping for
			// ElementColor.Border, so the getter can differ from the value set.
			get{
				if(m_host != null)
					return m_host.FrameAmbient.GetElementColor(ElementColor.Border, m_clr);
				return m_clr;	}
			set{
				m_clr = value;
				if(m_host != null)
					m_host.OnAdornmentDirty(false, false);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColor()
		{
			return m_clr != Color.Empty;
		}

		AdornmentFlags IAdornment.Flags
		{
			get{
				AdornmentFlags af = AdornmentFlags.FullBorder;
				return af;}
		}


		IAdornmentHost IAdornment.Host
		{
			get{
				return m_host;	}
			set{
				m_host = value;	}
		}

		/// <summary>
		/// Paints without a background because bNoBack is set. r is a value copy, so the caller's
		/// rectangle is unchanged, and the wrapper is detached from g afterwards.
		/// </summary>
		public void Draw(Graphics g, Rectangle r, Color clrExternal)
		{
			GraphicsWrapper gx = new GraphicsWrapper(g);

			AdornmentInfo info = new AdornmentInfo();
			info.clrExternal = clrExternal;
			info.bNoBack = true;

			PaintInfo pi = new PaintInfo();
			pi.adornment = this;
			pi.gx = gx;
			
			((IAdornment)this).Draw(AdornmentItem.Border, (IGraphicsEx)gx, ref r, ref info, ref pi);

			gx.Graphics = null;
		}

		AdornmentFlags IAdornment.Draw(AdornmentItem ai, IGraphicsEx gx, ref Rectangle r, ref AdornmentInfo info, ref PaintInfo pi)
		{
			int nParam = info.nParam;

			if(m_bt != BorderType.None)
			{
				BorderCoreFlag bcf = GetCoreBorderFlags(ai, nParam);
				BorderCoreType bct = GetBorderType();

				Color clrBorder = Color;
				if(clrBorder == Color.Empty)
					clrBorder = info.clrExternal;


				switch(ai)
				{
					case AdornmentItem.Border:
						BorderPainter.DrawBorder((IGraphicsEx)gx, ref r, bct, bcf, clrBorder, false);
						break;

					// Draws a separator strip along one side inside r and removes its width from
					// r. With cxDec 1 and r=(0,0,100,50), Left in the VertMask branch paints
					// (99,0,1,50) and leaves r as (0,0,99,50). Right paints (0,0,1,50) and leaves
					// r as (1,0,99,50).
					case AdornmentItem.InternalBorder:
					{
						Rectangle rWork = new Rectangle(0, 0, 0, 0);
						Rectangle rInternal = r;
						InternalBorder ib = (InternalBorder)info.nParam;
						bool bCheckRectLimits = true;

						int cxOrigX = 0, cyOrigY = 0;

						// Mixed raised/sunken pairs and flat types drop Swap and Middle. Other
						// types add Swap so the inner layer is painted first.
						if(bct == (BorderCoreType.RaisedInner | BorderCoreType.SunkenOuter) ||
							bct == (BorderCoreType.SunkenInner | BorderCoreType.RaisedOuter))
						{
							bCheckRectLimits = false;
							bcf &= ~(BorderCoreFlag.Swap | BorderCoreFlag.Middle);
						}
						else if((bct & BorderCoreType.Flat) != 0)
							bcf &= ~(BorderCoreFlag.Swap | BorderCoreFlag.Middle);	// doesn't make sense in this case
						else
							bcf |= BorderCoreFlag.Swap;

						BorderPainter.ShrinkRect(ref rWork, bct, bcf, true);
						// ShrinkRect on an empty rectangle yields the strip thickness as the
						// negated width and height.
						int cxDec = -rWork.Width, cyDec = -rWork.Height;

						if((ib & InternalBorder.VertMask) != 0)
						{
							// get out internal rectangle to draw
							if(ib == InternalBorder.Left)
								rInternal.X = rInternal.Right - cxDec;
							rInternal.Width = cxDec;
						}
						else
						{
							if(ib == InternalBorder.Top)
								rInternal.Y = rInternal.Bottom - cyDec;
							rInternal.Height = cyDec;
						}
						
						// check rectangle limits adjustments
						if(info.adornmentOutside != null)
						{
							// if its false we need to draw full afterwards
							if(bCheckRectLimits)
							{
								// The outer adornment's offsets lengthen the strip into the
								// surrounding frame. A DefaultBorder outside with thickness 1
								// moves the start back by 1 and grows the length by 2, or by 1
								// when ib has a Top bit.
								info.adornmentOutside.GetInternalOffset(this, ib, out cxOrigX, out cyOrigY);
								
								if((ib & InternalBorder.VertMask) != 0)
								{
									rInternal.Y -= cxOrigX;
									rInternal.Height += cxOrigX + cyOrigY;
								}
								else
								{
									rInternal.X -= cxOrigX;
									rInternal.Width += cxOrigX + cyOrigY;
								}
							}
						}
						
						BorderPainter.DrawBorder((IGraphicsEx)gx, ref rInternal, bct, bcf, clrBorder, false);

						if((ib & InternalBorder.VertMask) != 0)
						{
							// adjust original rect
							if(ib == InternalBorder.Right)
								r.X += cxDec;
							r.Width -= cxDec;
						}
						else
						{
							// adjust original rect
							if(ib == InternalBorder.Bottom)
								r.Y += cyDec;
							r.Height -= cyDec;
						}
					}
						
						break;

					// Without opposite, a non-flat border paints the internal type and then the
					// main type inside it. With opposite, only the internal type is painted.
					case AdornmentItem.InternalRectBorder:
					{
						BorderCoreType bctInt = GetInternalBorderType();
						if(m_bInternalOpposite == false)
						{
							// flat needs no inner border
							if((bct & BorderCoreType.Flat) == 0)
								BorderPainter.DrawBorder((IGraphicsEx)gx, ref r, bctInt, bcf, clrBorder, false);
						}
						else
						{
							bct = bctInt;
						}
						BorderPainter.DrawBorder((IGraphicsEx)gx, ref r, bct, bcf, clrBorder, false);
					}
						break;

				}

			}

			// Background filling, which the public Draw suppresses.
			if(!info.bNoBack)
				DefaultBorder.DrawInternalBorder(ref pi, ref r, info.adornmentBack, info.clrBack, info.host);

			return AdornmentFlags.Paint;
		}

		/// <summary>
		/// Mirrors the Draw geometry on rOutside without painting, so the space reserved equals the
		/// space painted.
		/// </summary>
		void IAdornment.RecalcLayout(AdornmentItem ai, ref Rectangle rOutside, ref Rectangle rInternal, int nParam)
		{
			if(m_bt == BorderType.None)
				return;

			BorderCoreFlag bcf = GetCoreBorderFlags(ai, nParam);
			BorderCoreType bct = GetBorderType();

			Rectangle rOrigInternal = rOutside;

			if(ai == AdornmentItem.InternalBorder)
			{
				switch(bct)
				{
					case BorderCoreType.RaisedInner | BorderCoreType.SunkenOuter:
					case BorderCoreType.SunkenInner | BorderCoreType.RaisedOuter:
						bcf &= ~(BorderCoreFlag.Swap | BorderCoreFlag.Middle);
						break;
					default:
						if((bct & BorderCoreType.Flat) != 0)
							bcf &= ~(BorderCoreFlag.Swap | BorderCoreFlag.Middle);
						break;
				}
			}

			BorderPainter.ShrinkRect(ref rOutside, bct, bcf, true);

			if(ai == AdornmentItem.InternalBorder)
			{
				// For Left and Top the origin is restored, so only size is lost. This matches
				// Draw, which puts those strips on the far side.
				if(nParam == (int)InternalBorder.Left)
					rOutside.X = rOrigInternal.X;
				else if(nParam == (int)InternalBorder.Top)
					rOutside.Y = rOrigInternal.Y;
			}
			else if(ai == AdornmentItem.InternalRectBorder)
			{
				// with FLATs it takes up the whole space so leave same
				if(!m_bInternalOpposite && ((bct & BorderCoreType.Flat) == 0))
					BorderPainter.ShrinkRect(ref rOutside, bct, bcf, true);
			}
		}

		/// <summary>
		/// Both offsets equal the layer count. A Color border gives (1,1), or (1,0) when ib has a
		/// Top bit.
		/// </summary>
		void IAdornment.GetInternalOffset(IAdornment adornment, InternalBorder ib, out int cxOrigX, out int cyOrigY)
		{
			BorderCoreFlag bcf = GetCoreBorderFlags(AdornmentItem.InternalBorder, (int)ib);
			BorderCoreType bct = GetBorderType();

			// caller handles anti-overlapping
			int n = 0;
			if((bct & BorderCoreType.Outer) != 0)
				n++;
			if((bct & BorderCoreType.Inner) != 0)
				n++;
			
			cxOrigX = cyOrigY = n;

			// make it one again for top/bottom (since flats)
			if((ib & InternalBorder.Top) != 0)
				cyOrigY--;
		}

		void IDisposable.Dispose()
		{
		}

		#endregion

		#region internal stuff

		/// <summary>
		/// Internal borders take the two edges across their strip, and anything else takes all
		/// four. Adjust is always included so DrawBorder writes the shrunk rectangle back.
		/// </summary>
		private BorderCoreFlag GetCoreBorderFlags(AdornmentItem ai, int nParam)
		{
			if(ai == AdornmentItem.InternalBorder)
			{
				InternalBorder ib = (InternalBorder)nParam;

				switch(ib)
				{
					case InternalBorder.Left:
						return BorderCoreFlag.Left | BorderCoreFlag.Right | BorderCoreFlag.Adjust;

					case InternalBorder.Top:
						return BorderCoreFlag.Top | BorderCoreFlag.Bottom | BorderCoreFlag.Adjust;

					case InternalBorder.Right:
						return BorderCoreFlag.Left | BorderCoreFlag.Right | BorderCoreFlag.Adjust;

					case InternalBorder.Bottom:
						return BorderCoreFlag.Top | BorderCoreFlag.Bottom | BorderCoreFlag.Adjust;
				}
			}
			return BorderCoreFlag.Top | BorderCoreFlag.Left | BorderCoreFlag.Right | BorderCoreFlag.Bottom | BorderCoreFlag.Adjust;
		}

		/// <summary>
		/// Any type other than Color maps to 0, which has no layers, so nothing is painted or
		/// reserved.
		/// </summary>
		private BorderCoreType GetBorderType()
		{
			switch(m_bt)
			{
				case BorderType.Color:
					return BorderCoreType.Outer | BorderCoreType.Flat;
			}

			return 0;
		}

		private BorderCoreType GetInternalBorderType()
		{
			switch(m_bt)
			{
				case BorderType.Color:
					return BorderCoreType.Outer | BorderCoreType.Flat;
			}

			return 0;
		}



		/// <summary>
		/// Stops if the background adornment reports Paint. A translucent colour lets the host
		/// paint first, and the solid fill is then applied over it.
		/// </summary>
		internal static void DrawInternalBorder(ref PaintInfo pi, ref Rectangle r, IAdornment adornment, Color clrBack, IAdornmentHost host)
		{
			if(adornment != null)
			{
				if((adornment.Draw(AdornmentItem.Background, pi.gx, ref r, ref pi.adornmentInfo, ref pi) & AdornmentFlags.Paint) != 0)
					return;
			}

			ToolBorder tb = pi.adornmentInfo.toolBorder;

			
			// if translucent let host handle it for us
			if(clrBack.A != 255 && host != null)
				host.PaintBackground(ref pi, ref r, tb);
			

			Brush br = new SolidBrush(clrBack);
			pi.gx.FillRectangle(br, r);
			br.Dispose();
		}

		#endregion
	}

	#endregion
}
