/*
 * Models one chart title: its text, colors, alignments, dock side, font and flags. Its state is
 * persisted through IPersistable, and DrawTitle lays it out inside the rectangle of its dock area.
 * After drawing, it shrinks that area by its measured size so that later items fit around it. The
 * display info it receives supplies color lookup, a fallback font, repaints and margin updates.
 * TitleCollection holds at most one such title, creates it lazily at index 0, passes its display
 * info on to it, and forwards drawing and layout to it.
 */
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace SysaVo.ChartFX.Lite
{
	[DefaultProperty("Text")]
	public class Title : MarshalByRefObject, IRequiresDisplayInfo, IPersistable, IUIObject, IPositioned, IDisposable
	{
		internal string titleText;

		/// <summary>
		/// Color.Empty means not set; ShouldSerializeTextColor relies on this, and TextColor passes
		/// it along with TitlesFore to the display info.
		/// </summary>
		internal Color foreColor;

		internal Color backColor;

		internal StringAlignment horizontalAlignment;

		internal StringAlignment verticalAlignment;

		internal StringAlignment textAlignment;

		internal DockArea dockArea;

		internal DockArea secondaryDockArea;

		/// <summary>
		/// Null means EffectiveFont falls back; this font is disposed with the title.
		/// </summary>
		internal Font titleFont;

		/// <summary>
		/// Hidden and HiddenByBorder suppress drawing and margin space; DrawingArea lets the title
		/// span its whole dock area instead of the extent of areas[4].
		/// </summary>
		internal TitleFlag titleFlags;

		/// <summary>
		/// Added to the measured text size only when display info exists, after XScrToPrn
		/// conversion.
		/// </summary>
		internal Size marginSize;

		internal string url;

		/// <summary>
		/// The text rectangle stored before any rotation for side docks.
		/// </summary>
		private Rectangle textBounds;

		private int position;

		private bool postback;

		internal IDisplayInfo displayInfo;

		/// <summary>
		/// A new title starts with the values its persistence treats as defaults: docked at the top,
		/// centred, on the outer edge, over the drawing area.
		/// </summary>
		public Title()
		{
			dockArea = DockArea.Top;
			horizontalAlignment = StringAlignment.Center;
			verticalAlignment = StringAlignment.Far;
			backColor = Color.Transparent;
			titleFlags = TitleFlag.DrawingArea;
		}

		void IDisposable.Dispose()
		{
			RenderUtils.DisposeFont(ref titleFont, false);
		}

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info)
		{
			displayInfo = info;
		}

		/// <summary>
		/// One method both loads and saves, with each call giving its default. The DrawingArea bit
		/// (1u) gets its own entry only for user persistence, and URL is touched only from file
		/// version 9 on, so older files leave url as it is.
		/// </summary>
		void IPersistable.Serialize(bool bSaving, IPersistBase persist)
		{
			persist.Serialize("Text", ref titleText, string.Empty);
			persist.Serialize("Color", ref foreColor, Color.Empty);
			persist.Serialize("BackColor", ref backColor, Color.Transparent);
			dockArea = (DockArea)persist.Serialize("Area", dockArea, DockArea.Top);
			horizontalAlignment = (StringAlignment)persist.Serialize("Alignment", horizontalAlignment, StringAlignment.Center);
			verticalAlignment = (StringAlignment)persist.Serialize("LineAlignment", verticalAlignment, StringAlignment.Far);
			titleFont = (Font)persist.SerializeAsFont("Font", titleFont, ObjFlags.None);
			titleFlags = (TitleFlag)persist.Serialize("Flags", titleFlags, TitleFlag.DrawingArea);
			persist.Serialize("Postback", ref postback, false);
			if ((persist.Flags & PersFlags.User) != 0)
			{
				titleFlags = (TitleFlag)RenderUtils.SerializeFlag(persist, "DrawingArea", (uint)titleFlags, 1u, true, true);
			}
			if (persist.FileVersion >= 9)
			{
				persist.Serialize("URL", ref url, (string)null);
			}
		}

		int IPositioned.Position
		{
			set
			{
				position = value;
			}
		}

		string IUIObject.GetString(UIString id)
		{
			return id switch
			{
				UIString.Title => titleText,
				UIString.URL => url,
				_ => null,
			};
		}

		/// <summary>
		/// Every element id yields the text color.
		/// </summary>
		Color IUIObject.GetColor(UIColor element) => TextColor;
        /// <summary>
        /// Needs a ChartDisplayInfo. TextColor keeps its alpha and takes the RGB of palette entry
        /// nID2. Unknown commands set bContinue so that others can handle them, while EditTitle is
        /// consumed without action.
        /// </summary>
        void IUIObject.OnCommandEvent(object sender, CommandsEventArgs args)
		{
			if (!(displayInfo is ChartDisplayInfo chartDisplayInfo))
			{
				return;
			}
			switch ((CommandID)args.nID)
			{
			default:
                args.bContinue = true;
				break;
			case CommandID.TextColor:
                TextColor = Color.FromArgb(TextColor.A, chartDisplayInfo.Owner.Palette.Colors[args.nID2]);
				break;
			case CommandID.EditTitle:
				break;
			}
		}

		int IUIObject.GetCommandMenu(object sender, int x, int y)
		{
			return 39;
		}

		HitType IUIObject.HitType => HitType.Background;

		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}

		/// <summary>
		/// The order is the title's own font, then the display info font, then a new default font
		/// on each call.
		/// </summary>
		internal Font EffectiveFont
		{
			get
			{
				if (titleFont != null)
				{
					return titleFont;
				}
				if (displayInfo != null)
				{
					return displayInfo.Font;
				}
				return RenderUtils.CreateDefaultFont();
			}
		}

		/// <summary>
		/// A zero-width bounds means the rectangle comes from areas indexed by the dockArea value.
		/// Without DrawingArea, the length along the edge is taken from areas[4]. When ignoreBorder
		/// is true, only Hidden suppresses drawing.
		/// </summary>
		internal void DrawTitle(GalleryRenderer renderer, IGraphicsEx graphics, Rectangle[] areas, ref Rectangle bounds, bool ignoreBorder)
		{
			TitleFlag hiddenMask = (ignoreBorder ? TitleFlag.Hidden : (TitleFlag.Hidden | TitleFlag.HiddenByBorder));
			if ((this.titleFlags & hiddenMask) != 0)
			{
				return;
			}
			graphics.CurrentObject = this;
			int areaIndex = (int)dockArea;
			bool isVertical = dockArea == DockArea.Left || dockArea == DockArea.Right;
			Rectangle rectangle;
			if (bounds.Width == 0)
			{
				rectangle = new Rectangle(areas[areaIndex].X, areas[areaIndex].Y, areas[areaIndex].Width, areas[areaIndex].Height);
				if ((this.titleFlags & TitleFlag.DrawingArea) == 0)
				{
					if (isVertical)
					{
						rectangle.Y = areas[4].Top;
						rectangle.Height = areas[4].Height;
					}
					else
					{
						rectangle.X = areas[4].Left;
						rectangle.Width = areas[4].Width;
					}
				}
			}
			else
			{
				rectangle = bounds;
			}
			Size size = MeasureTitle(graphics, true);
			int angle = (dockArea == DockArea.Left) ? 900 : ((dockArea == DockArea.Right) ? 2700 : 0);
			// Alignment pairs swap for side docks, and only the coordinate across the edge is
			// taken from the result, so the text keeps the full length along the edge.
			Rectangle aligned = RenderUtils.AlignRectangle(ref rectangle, ref size, isVertical ? verticalAlignment : horizontalAlignment, isVertical ? horizontalAlignment : verticalAlignment, dockArea == DockArea.Top || dockArea == DockArea.Left, false);
			if (isVertical)
			{
				rectangle.Width = aligned.Width;
				rectangle.X = aligned.X;
			}
			else
			{
				rectangle.Height = aligned.Height;
				rectangle.Y = aligned.Y;
			}
			// When the renderer's legend flag is on, the aligned box is filled with its brush
			// instead of drawing text.
			if (renderer != null && renderer.isLegendVisible)
			{
				graphics.FillRectangle(renderer.fillBrush, aligned);
			}
			else
			{
				Color textColor = TextColor;
				textBounds = rectangle;
				if (isVertical)
				{
					RenderUtils.RotateRectangle(ref rectangle);
				}
				TextPainter painter = new TextPainter(textColor, horizontalAlignment, StringAlignment.Center, TextFormatFlags.SINGLELINE, angle, angle, true);
				painter.DrawText(graphics, EffectiveFont, titleText, ref rectangle);
				painter.Dispose();
			}
			// The area gives up the title's size. Example: Top area Y=0, H=100 with title height
			// 20 becomes Y=20, H=80 for Far and Y=0, H=80 for Near; Center leaves it unchanged.
			if (areas != null)
			{
				if (verticalAlignment == StringAlignment.Far)
				{
					switch (dockArea)
					{
					case DockArea.Left:
						areas[areaIndex].X += size.Width;
						areas[areaIndex].Width -= size.Width;
						break;
					case DockArea.Top:
						areas[areaIndex].Y += size.Height;
						areas[areaIndex].Height -= size.Height;
						break;
					case DockArea.Right:
						areas[areaIndex].Width -= size.Width;
						break;
					case DockArea.Bottom:
						areas[areaIndex].Height -= size.Height;
						break;
					}
				}
				else if (verticalAlignment == StringAlignment.Near)
				{
					switch (dockArea)
					{
					case DockArea.Left:
						areas[areaIndex].Width -= size.Width;
						break;
					case DockArea.Top:
						areas[areaIndex].Height -= size.Height;
						break;
					case DockArea.Right:
						areas[areaIndex].X += size.Width;
						areas[areaIndex].Width -= size.Width;
						break;
					case DockArea.Bottom:
						areas[areaIndex].Y += size.Height;
						areas[areaIndex].Height -= size.Height;
						break;
					}
				}
			}
			graphics.CurrentObject = null;
		}

		/// <summary>
		/// For rotate with a side dock, width and height swap, so 120x15 text docked Left measures
		/// 15x120.
		/// </summary>
		internal Size MeasureTitle(IGraphicsEx graphics, bool rotate)
		{
			Size result = graphics.MeasureString(titleText, EffectiveFont).ToSize();
			if (displayInfo != null)
			{
				result.Width += displayInfo.XScrToPrn(marginSize.Width);
				result.Height += displayInfo.XScrToPrn(marginSize.Height);
			}
			if (rotate && (dockArea == DockArea.Left || dockArea == DockArea.Right))
			{
				RenderUtils.SwapSize(ref result);
			}
			return result;
		}

		/// <summary>
		/// Always unrotated, so for side docks this is the text height rather than the width taken
		/// from the area.
		/// </summary>
		internal int MeasureHeight(IGraphicsEx graphics)
		{
			return MeasureTitle(graphics, false).Height;
		}

		/// <summary>
		/// Called when Text changes, asking for layout on the title's dock side, whereas TextColor
		/// only repaints.
		/// </summary>
		protected void UpdateMargin()
		{
			if (displayInfo != null)
			{
				displayInfo.UpdateMargin(RenderUtils.DockAreaToFlag(dockArea));
			}
		}

		protected void UpdateDisplay()
		{
			if (displayInfo != null)
			{
				displayInfo.Repaint();
			}
		}

		[EldevexDescription("Title.TextColor")]
		[NotifyParentProperty(true)]
		public Color TextColor
		{
			get
			{
				if (displayInfo != null)
				{
					return displayInfo.GetElementColor(ElementColor.TitlesFore, foreColor);
				}
				return foreColor;
			}
			set
			{
				foreColor = value;
				UpdateDisplay();
			}
		}

		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[EldevexDescription("Title.Text")]
		public string Text
		{
			get
			{
				return titleText;
			}
			set
			{
				titleText = value;
				UpdateMargin();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTextColor()
		{
			return foreColor != Color.Empty;
		}

		private Color DefaultBackColor => Color.Transparent;

		public override string ToString()
		{
			return titleText;
		}
	}

	/// <summary>
	/// Exposes a single optional Title through collection interfaces.
	/// </summary>
	public sealed class TitleCollection : MarshalByRefObject, IRequiresDisplayInfo, System.Collections.ICollection, System.Collections.IEnumerable, IDisposable
	{
		/// <summary>
		/// Yields at most one item, the title given when it was created, and nothing when that is
		/// null.
		/// </summary>
		internal sealed class TitleEnumerator : System.Collections.IEnumerator
		{
			internal Title title;

			internal int index;

			public TitleEnumerator(Title title)
			{
				this.title = title;
				index = -1;
			}

			object System.Collections.IEnumerator.Current => title;

			bool System.Collections.IEnumerator.MoveNext()
			{
				index++;
				if (index == 0)
				{
					return title != null;
				}
				return false;
			}

			void System.Collections.IEnumerator.Reset()
			{
				index = -1;
			}
		}

		internal Title singleTitle;

		internal IDisplayInfo displayInfo;

		void IDisposable.Dispose()
		{
			if (singleTitle != null)
			{
				((IDisposable)singleTitle).Dispose();
			}
		}

		/// <summary>
		/// Only index 0 is valid; reading it creates the title and attaches display info, after
		/// which it is drawn and laid out.
		/// </summary>
		public Title this[int n]
		{
			get
			{
				if (n != 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (singleTitle == null)
				{
					singleTitle = new Title();
					RenderUtils.SetDisplayInfoRecursive(singleTitle, displayInfo);
				}
				return singleTitle;
			}
		}

		internal void DrawTitles(GalleryRenderer renderer, IGraphicsEx graphics, Rectangle[] areas)
		{
			if (singleTitle != null)
			{
				// Zero-width bounds tells DrawTitle to take its rectangle from areas.
				Rectangle bounds = new Rectangle(0, 0, 0, 0);
				singleTitle.DrawTitle(renderer, graphics, areas, ref bounds, ignoreBorder: false);
			}
		}

		/// <summary>
		/// The margin grows by the unrotated height only when the title's dock side is among flags
		/// and neither hidden bit is set.
		/// </summary>
		internal void ApplyTitleLayout(SetPropFlag flags, ref Rectangle margin, IGraphicsEx graphics)
		{
			if (singleTitle != null)
			{
				SetPropFlag setPropFlag = RenderUtils.DockAreaToFlag(singleTitle.dockArea);
				if ((setPropFlag & flags) != 0 && (singleTitle.titleFlags & (TitleFlag.Hidden | TitleFlag.HiddenByBorder)) == 0)
				{
					RenderUtils.AdjustMargin(ref margin, setPropFlag, singleTitle.MeasureHeight(graphics));
				}
			}
		}

		internal IUIObject GetHitObject(GalleryRenderer renderer, IGraphicsEx graphics, Rectangle[] areas)
		{
			return null;
		}

		/// <summary>
		/// Stored for a title created later and pushed to one that already exists.
		/// </summary>
		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info)
		{
			displayInfo = info;
			if (singleTitle != null)
			{
				RenderUtils.SetDisplayInfoRecursive(singleTitle, info);
			}
		}

        /// <summary>
        /// Captures the title as it is when called; if none has been created yet, the enumeration
        /// is empty.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return new TitleEnumerator(singleTitle);
        }

		int System.Collections.ICollection.Count => 1;

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			// Writes the one slot, which may be null.
			array.SetValue(singleTitle, index);
		}

		object System.Collections.ICollection.SyncRoot => this;

		bool System.Collections.ICollection.IsSynchronized => false;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CopyTo(Title[] array, int index)
		{
			array.SetValue(singleTitle, index);
		}
	}

}
