/*
 * Keeps the sub-command IDs of a command and draws the default frame border used by chart
 * adornments. CommandList holds IDs in an ArrayList, or, once CreateSubCommandArray gives it a
 * virtual count, acts as a list whose item at position n is n and whose size is asked of the
 * owning CommandBar through a GetItemsCount command event; CommandVirtualList enumerates those
 * indices. The indexer setter, InsertSubCommands and the removal methods mark the owning Command
 * with DirtyList. DefaultBorder maps its BorderType to core edge parts that DefaultBorderCore
 * measures and paints, for the whole frame or a single internal divider, and
 * DefaultBorderConverter lets designer code serialization rebuild it from a constructor call.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Reflection;
using System.Resources;

namespace SysaVo.ChartFX.Base 
{
	/// <summary>
	/// Used to support virtual lists.
	/// </summary>
	public sealed class CommandVirtualList : IEnumerator {
		/// <summary>
		/// Number of indices to yield; MoveNext stops after index m_nCount - 1.
		/// </summary>
		int m_nCount;
		/// <summary>
		/// Starts at -1, before the first item, so Current only means something after MoveNext has
		/// returned true.
		/// </summary>
		int m_nIndex;
		internal CommandVirtualList(int nCount) {
			m_nCount = nCount;
			m_nIndex = -1;
			}
		/// <summary>
		/// The boxed index itself is the item, since in a virtual list position n holds ID n.
		/// </summary>
		object IEnumerator.Current {
			get {
				return m_nIndex;
				}
			}
		int Current {
			get {
				return m_nIndex;
				}
			}
		bool IEnumerator.MoveNext() {
			// With a count of 3 the index goes -1, 0, 1, 2, returning true three times and then
			// false; a count of 0 or less yields nothing.
			if(m_nIndex < m_nCount - 1) {
				m_nIndex++;
				return true;
				}
			return false;
			}
		void IEnumerator.Reset() {
			m_nIndex = -1;
			}
		}
	public sealed class CommandList: ICommandList, IEnumerable, IPersistable {
		/// <summary>
		/// Stored sub-command IDs as boxed ints, where -1 marks an empty slot; the indexer getter
		/// and enumeration ignore it while the list is virtual.
		/// </summary>
		internal ArrayList m_aList;
		/// <summary>
		/// m_nVirtCount is -1 for a stored list and any other value makes the list virtual;
		/// m_nSelected is the selected position, -1 until set.
		/// </summary>
		internal int m_nSelected, m_nVirtCount;
		/// <summary>
		/// Owning bar and owning command ID; both stay unset with the public constructor, in which
		/// case AfterModified does nothing.
		/// </summary>
		internal CommandBar		m_Cmds;
		internal int			m_nID;
		public CommandList() {
			m_aList		= new ArrayList();
			m_nSelected	= -1;
			m_nVirtCount = -1;
			}
		internal CommandList(int nID, CommandBar cmds) : this() {
			m_Cmds = cmds;
			m_nID = nID;
			}
		void IPersistable.Serialize(bool bStore, IPersistBase writer) {
			// The virtual count goes first in both directions, with -1 as its default.
			writer.Serialize("VirtualCount",	ref m_nVirtCount,	-1);
			if(bStore) {
				// ToArray(typeof(int)) needs every element to be an int; SetSubCommandID,
				// InsertSubCommands and the load path below only ever add ints.
				int[] nArray = (int[]) m_aList.ToArray(typeof(int));
				writer.Serialize("Items",		nArray,				null, ObjFlags.Array);
				}
			else {
				int[] nArray = (int[])writer.Serialize("Items",		null,				null, ObjFlags.Array);
				// AddRange appends to whatever the list already holds rather than replacing it.
				m_aList.AddRange(nArray);
				}
			}
		internal int VirtualCount {
			get {
				// The cached count is sent with the event, and after the bar's handler runs the
				// answer is read from nID2, cached in m_nVirtCount and returned; every read raises
				// the event, so m_Cmds must be set.
				CommandsEventArgs Info = new CommandsEventArgs(m_nID, m_nVirtCount);
				Info.nNotify = CommandEventNotify.GetItemsCount;
				m_Cmds.OnCommandEvent(Info);
				return m_nVirtCount = Info.nID2;
				}
			}
		public int Count {
			get {
				if(m_nVirtCount == -1)
					return m_aList.Count;
				return VirtualCount;
				}
			}
		/// <summary>
		/// Overwrites position n if it exists, otherwise inserts there; ArrayList.Insert throws
		/// when n is beyond Count, so positions must be filled in order as the resource-loading
		/// Command constructor does. No dirty mark is raised here.
		/// </summary>
		internal void SetSubCommandID(int n, int value) {
			if(n < m_aList.Count)
				m_aList[n] = value;
			else
				m_aList.Insert(n, value);
			}
		public int this[int n] {
			get {
				// A virtual list answers n for any n below the cached m_nVirtCount without asking
				// the bar again, and -1 beyond it.
				if(m_nVirtCount != -1) {
					if(n >= m_nVirtCount)
						return -1;
					return n;
					}
				// An out-of-range position in a stored list reads as -1, the same as an empty
				// slot.
				if(n < m_aList.Count)
					return (int) m_aList[n];
				return -1;
				}
			set {
				AfterModified();
				SetSubCommandID(n, value);
				// Clearing a slot to -1, or a list with no bar, skips the selector bookkeeping.
				if(value != -1 && m_Cmds != null) {
					Command cmdSelector = m_Cmds[m_nID];
					// When the owner is a selector, every listed command is tagged with the
					// owner's position and the SelectorList state, and the command just stored
					// gets the Group style.
					if((cmdSelector.Style & CommandStyle.Selector) != 0) {
						int nPosBase = ((ICommandBar)m_Cmds).GetCommandPosFromID(m_nID);
						foreach(int nID in m_aList) {
							Command cmd = m_Cmds[nID];
							cmd.m_nSelPos = nPosBase;
							cmd.m_State |= CommandState.SelectorList;
							}
						// Setting Style goes through the child's UpdateState, so the child is
						// marked dirty as well.
						m_Cmds[value].Style |= CommandStyle.Group;
						}
					}
				}
			}
		/// <summary>
		/// Changes only the stored list; RemoveAt throws for an index outside 0..Count-1.
		/// </summary>
		public void RemoveSubCommand(int nIndex) {
			AfterModified();
			m_aList.RemoveAt(nIndex);
			}
		public void RemoveAllSubCommands() {
			AfterModified();
			m_aList.Clear();
			}
		/// <summary>
		/// Linear search over the stored IDs only, returning the first matching position or -1; the
		/// virtual range is not searched.
		/// </summary>
		public int FindSubCommandID(int nID) {
			int t, nCount = m_aList.Count;
			for(t = 0; t < nCount; t++) {
				if(nID == (int)m_aList[t])
					return t;
				}
			return -1;
			}
		/// <param name="nItems">Number of items to insert.</param>
		public void InsertSubCommands(int nItems, int nIndex) {
			// -1 means append. Inserting each -1 at the same index pushes the earlier ones right,
			// leaving nItems empty slots from nIndex on: [5,7] with InsertSubCommands(2, 1)
			// becomes [5,-1,-1,7].
			if(nIndex == -1)
				nIndex = m_aList.Count;
			for(int i = 0; i < nItems; i++)
				m_aList.Insert(nIndex, -1);
			// The dirty mark comes after the insertion here, while the other mutators mark before
			// changing.
			AfterModified();
			}
		/// <summary>
		/// Makes the list virtual with nCount items, drops stored IDs and selects position 0,
		/// without raising a dirty mark.
		/// </summary>
		internal void CreateSubCommandArray(int nCount) {
			m_nVirtCount = nCount;
			m_aList.Clear();
			m_nSelected = 0;
			}
		IEnumerator IEnumerable.GetEnumerator() {
			// Stored lists enumerate their boxed IDs; virtual lists enumerate 0..count-1 with the
			// count freshly asked of the bar.
			if(m_nVirtCount == -1)
				return m_aList.GetEnumerator();
			return new CommandVirtualList(VirtualCount);
			}
		/// <summary>
		/// Example of the clamp: with 4 stored items, 9 becomes 3 and -2 becomes 0; with an empty
		/// list the upper bound is -1 and Max still gives 0.
		/// </summary>
		int ICommandList.Selected {
			get {	return m_nSelected;	}
			// The value is clamped to 0..count-1, where count is m_nVirtCount for a virtual list
			// and the stored item count otherwise.
			set {	m_nSelected = Math.Max(Math.Min(value, (m_nVirtCount == -1 ? m_aList.Count : m_nVirtCount) - 1), 0);	}
			}
		/// <summary>
		/// UpdateState adds DirtyList and, unless the bar ignores dirty changes, also sets Dirty
		/// and the bar's update flags.
		/// </summary>
		void AfterModified() {
			if(m_Cmds == null)
				return;
			Command cmd = m_Cmds[m_nID];
			cmd.UpdateState(CommandState.DirtyList);
			}
		}
	}
namespace SysaVo.ChartFX.Base {
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;

	/// <summary>
	/// Provides a type converter to convert DefaultBorder objects to instance descriptors.
	/// </summary>
	public class DefaultBorderConverter : TypeConverter {
		/// <summary>
		/// Adds InstanceDescriptor as a target so designer code can recreate a DefaultBorder
		/// through one of its constructors.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor)) {
				DefaultBorder _this = (DefaultBorder) value;
				Color color = _this.Color;
				// A border with no color of its own uses the one-argument constructor, so generated
				// code omits the color.
				if(!_this.ShouldSerializeColor()) {
					// Example: a Sunken border with no color of its own becomes a call to the
					// BorderType-only constructor with BorderType.Sunken.
					ConstructorInfo ctor = typeof(DefaultBorder).GetConstructor(new Type[] {typeof(BorderType)});
					return new InstanceDescriptor(ctor, new object[] {_this.m_Type});
					}
				// The color passed here comes from the Color property, which asks the host's frame
				// ambient whenever a host is attached.
				ConstructorInfo ctor2 = typeof(DefaultBorder).GetConstructor(new Type[] {typeof(BorderType), typeof(Color)});
				return new InstanceDescriptor(ctor2, new object[] {_this.m_Type, color});
				}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Returns the border's own properties so a property grid can expand it.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			return TypeDescriptor.GetProperties(value, attributes);
			}
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return true;
			}
		}
	}
namespace SysaVo.ChartFX {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;
	using SysaVo.ChartFX.Base;
	using SysaVo.ChartFX.Base.Design;

	/// <summary>
	/// Adornment that paints a frame of the chosen BorderType around a rectangle or along one
	/// internal divider and reports the space it takes through RecalcLayout.
	/// </summary>
	[TypeConverter(typeof(DefaultBorderConverter))]
	public sealed class DefaultBorder : MarshalByRefObject, IAdornment, IDisposable, IPersistable {
		internal BorderType m_Type;
		/// <summary>
		/// Color.Empty means no color of its own: drawing falls back to the caller's external color
		/// and ShouldSerializeColor returns false.
		/// </summary>
		Color m_Color;
		/// <summary>
		/// Switches how InternalRectBorder is drawn and laid out; see IAdornment.Draw and
		/// RecalcLayout.
		/// </summary>
		bool m_bInternalOpposite;
		/// <summary>
		/// Set through IAdornment.Host; while null, property changes notify nobody and Color
		/// returns m_Color as is.
		/// </summary>
		IAdornmentHost m_host;
		/// <summary>
		/// The default border is BorderType.Color with no color of its own.
		/// </summary>
		public DefaultBorder() : this(BorderType.Color) {}
		public DefaultBorder(BorderType type, Color clr) {
			m_Type			= type;
			m_Color			= clr;
			m_bInternalOpposite = false;
			}
		public DefaultBorder(BorderType type) : this(type, Color.Empty) {}
		void IPersistable.Serialize(bool bStore, IPersistBase writer) {
			// Type passes through the Enum overload and is assigned from its return value, so the
			// same line both stores and loads.
			m_Type			= (BorderType)		writer.Serialize("Type",							(Enum)m_Type,				BorderType.Color);
			writer.Serialize("Color",							ref m_Color,				Color.Empty);
			writer.Serialize("InternalOpposite",				ref m_bInternalOpposite,	false);
			}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string AssemblyName {
			get { return "ChartFX.Base"; }
			set { }
			}
		[EldevexDescription("DefaultBorder.InternalOpposite")]
		[DefaultValue(false)]
		public bool InternalOpposite {
			get {
				 return m_bInternalOpposite;
				}
			set {
				m_bInternalOpposite = value;
				if(m_host != null)
					m_host.OnAdornmentDirty(false, false);
				}
			}
		[EldevexDescription("DefaultBorder.Type")]
		[DefaultValue(BorderType.Color)]
		public BorderType Type {
			get { return m_Type; }
			set {
				m_Type = value;
				// A Type change notifies the host with (true, true), while Color and
				// InternalOpposite changes pass (false, false).
				if(m_host != null)
					m_host.OnAdornmentDirty(true, true);
				}
			}
		AdornmentFlags IAdornment.Flags {
			get {
				AdornmentFlags flags = AdornmentFlags.FullBorder; 
				// Types whose value is not greater than BorderType.Color get Printable; the rest
				// are marked only FullBorder.
				if(m_Type <= BorderType.Color)
					flags |= AdornmentFlags.Printable;
				return flags;
				}
			}
		IAdornmentHost IAdornment.Host {
			get { return m_host;  }
			set { m_host = value; }
			}
		/// <summary>
		/// Wraps the Graphics, draws the full border into r without a background and detaches the
		/// Graphics afterwards; r is a copy here, so the caller's rectangle is not shrunk.
		/// </summary>
		public void Draw(Graphics g, Rectangle r, Color clrExternal) {
			GraphicsEx gx = new GraphicsEx(g);
			AdornmentInfo adornmentInfo = new AdornmentInfo();
			adornmentInfo.clrExternal = clrExternal;
			adornmentInfo.bNoBack = true;
			PaintInfo info = new PaintInfo();
			info.adornment = this;
			info.gx = gx;
			((IAdornment)this).Draw(AdornmentItem.Border, gx, ref r, ref adornmentInfo, ref info);
			gx.Graphics = null;
			}
		AdornmentFlags IAdornment.Draw(AdornmentItem id, IGraphicsEx gx, ref	Rectangle r, ref AdornmentInfo adornmentInfo, ref PaintInfo pi) {
			// BorderType.None paints no edge, but the background step at the end still runs.
			if(m_Type != BorderType.None) {
				BorderCoreFlag core_flags = CalcCoreFlags(id, adornmentInfo.nParam);
				BorderCoreType core_type = this.CalcCoreType();
				Color clrAmbient = this.Color;
				if(clrAmbient.IsEmpty)
					clrAmbient = adornmentInfo.clrExternal;
				switch(id) {
					case AdornmentItem.Border:
						DefaultBorderCore.DrawEdge(gx, ref r, core_type, core_flags, clrAmbient, false);
						break;
					case AdornmentItem.InternalBorder:
						// rIntered starts empty and CalcEdge adjusts it; dx and dy are the negated
						// width and height, used below as the strip's thickness.
						Rectangle ri, rIntered = new Rectangle( 0,0,0,0 );
						InternalBorder edge = (InternalBorder) adornmentInfo.nParam;
						bool bCalc = true;
						// Etched and Bump keep their part order and skip the outer adornment's
						// offsets; flat types also clear Swap, and all other types set it.
						if(core_type == (BorderCoreType.RaisedInner | BorderCoreType.SunkenOuter) || 
							core_type == (BorderCoreType.SunkenInner | BorderCoreType.RaisedOuter)) {
							bCalc = false;
							core_flags &= ~BorderCoreFlag.Swap;
							}
						else if((core_type & BorderCoreType.Flat) != 0)
							core_flags &= ~BorderCoreFlag.Swap;
						else
							core_flags |= BorderCoreFlag.Swap;
						DefaultBorderCore.CalcEdge(ref rIntered, core_type, core_flags, true);
						int dx = -rIntered.Width, dy = -rIntered.Height;
						ri = r;
						// Vertical dividers get a strip dx wide, placed against r's right side for
						// InternalBorder.Left; horizontal ones get a strip dy high, placed at r's
						// bottom for InternalBorder.Top.
						if((edge & InternalBorder.VertMask) != 0) {
							if(edge == InternalBorder.Left)
								ri.X = ri.Right - dx;
							ri.Width = dx;
							}
						else {
							if(edge == InternalBorder.Top)
								ri.Y = ri.Bottom - dy;
							ri.Height = dy;
							}
						int x, y;
						// With an outer adornment the strip is moved back by its begin offset and
						// lengthened by begin plus end; for an outer Raised DefaultBorder on a
						// Right edge that is 2 and 2, so Y -= 2 and Height += 4.
						if(adornmentInfo.adornmentOutside != null) {
							if(bCalc) {
								adornmentInfo.adornmentOutside.GetInternalOffset(this, edge, out x, out y);
								if((edge & InternalBorder.VertMask) != 0) {
									ri.Y -= x;
									ri.Height += x + y;
									}
								else {
									ri.X -= x;
									ri.Width += x + y;
									}
								}
							}
						DefaultBorderCore.DrawEdge(gx, ref ri, core_type, core_flags, clrAmbient, false);
						// r then loses the strip: Right and Bottom edges move its origin past the
						// strip. Example: width 100, dx 2, Right edge gives X += 2 and Width 98.
						if((edge & InternalBorder.VertMask) != 0) {
							if(edge == InternalBorder.Right)
								r.X += dx;
							r.Width -= dx;
							}
						else {
							if(edge == InternalBorder.Bottom)
								r.Y += dy;
							r.Height -= dy;
							}
						break;
					case AdornmentItem.InternalRectBorder:
						// Without InternalOpposite a non-flat type first draws the inverted parts,
						// then the normal edge via the Border case; flat types draw only the
						// normal edge. With InternalOpposite only the inverted parts are drawn.
						BorderCoreType core_IRect_type = CalcCoreTypeInverted();
						if(!m_bInternalOpposite) {
							if((core_type & BorderCoreType.Flat) != 0)
								goto case AdornmentItem.Border;
							DefaultBorderCore.DrawEdge(gx, ref r, core_IRect_type, core_flags, clrAmbient, false);
							}
						else
							core_type = core_IRect_type;
						goto case AdornmentItem.Border;
					 }
				 }
			// The public Draw overload sets bNoBack, so it never paints a background.
			if(!adornmentInfo.bNoBack)
				DrawBack(ref pi, ref r, adornmentInfo.adornmentBack, adornmentInfo.clrBack, adornmentInfo.host);
			return AdornmentFlags.Paint;
			}
		void IAdornment.RecalcLayout(AdornmentItem id, ref	Rectangle r, ref Rectangle r2, int nParam) {
			if(m_Type == BorderType.None)
				return;
			// Uses the same flags and core type as Draw, so layout subtracts the edges that Draw
			// paints.
			BorderCoreFlag core_flags = CalcCoreFlags(id, nParam);
			BorderCoreType core_type = this.CalcCoreType();
			Rectangle rTrace = r;
			if(id == AdornmentItem.InternalBorder) {
				// For internal dividers Swap is cleared for Etched, Bump and flat types.
				switch(core_type) {
					case BorderCoreType.RaisedInner | BorderCoreType.SunkenOuter:
					case BorderCoreType.SunkenInner | BorderCoreType.RaisedOuter:
						core_flags &= ~BorderCoreFlag.Swap;
						break;
					default:
						if((core_type & BorderCoreType.Flat) != 0)
							core_flags &= ~BorderCoreFlag.Swap;
						break;
					}
				}
			DefaultBorderCore.CalcEdge(ref r, core_type, core_flags, true);
			// A Left divider keeps r's original X and a Top divider its original Y, so the edge
			// comes off the far side.
			if(id == AdornmentItem.InternalBorder) {
				if(nParam == (int)InternalBorder.Left) {
					r.X = rTrace.X;
					return;
					}
				else if(nParam == (int)InternalBorder.Top) {
					r.Y = rTrace.Y;
					return;
					}
				}
			else if(id == AdornmentItem.InternalRectBorder) {
				// InternalRectBorder subtracts the edge a second time unless the type is flat or
				// InternalOpposite is set.
				if(!m_bInternalOpposite) {
					if((core_type & BorderCoreType.Flat) == 0)
						DefaultBorderCore.CalcEdge(ref r, core_type, core_flags, true);
					}
				}
			}
		/// <summary>
		/// Counts one unit for an Outer part and one for an Inner part. Example: Raised has both,
		/// giving begin 2 and end 2, or end 1 when the edge has the Top bit.
		/// </summary>
		void IAdornment.GetInternalOffset(IAdornment adornment, InternalBorder edge, out int nBegin, out int nEnd) {
			this.CalcCoreFlags(AdornmentItem.InternalBorder, (int)edge);
			BorderCoreType core_type = this.CalcCoreType();
			int nOffset = 0;
			if((core_type & BorderCoreType.Outer) != 0)
				++nOffset;
			if((core_type & BorderCoreType.Inner) != 0)
				++nOffset;
			nBegin = nOffset;
			nEnd = nOffset;
			if((edge & InternalBorder.Top) != 0)
				--nEnd;
			}

		void IDisposable.Dispose() {
			}
		[EldevexDescription("DefaultBorder.Color")]
		public Color Color {
				get {
				// With a host, the host's frame ambient decides the border color, given m_Color as
				// input.
				if(m_host != null)
					return m_host.FrameAmbient.GetElementColor(ElementColor.Border, m_Color);
				return m_Color;
			}
			set {
				m_Color = value;
				if(m_host != null)
					m_host.OnAdornmentDirty(false, false);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColor() {
			return !m_Color.IsEmpty;
			}
		/// <summary>
		/// Left and Right dividers use the Left|Right sides and Top and Bottom dividers the
		/// Top|Bottom sides; any other item or edge gets all four. Adjust is set in every case.
		/// </summary>
		BorderCoreFlag CalcCoreFlags(AdornmentItem id, int nParam) {
			if(id == AdornmentItem.InternalBorder) {
				InternalBorder edge = (InternalBorder) nParam;
				switch(edge) {
					case InternalBorder.Left:
						return BorderCoreFlag.Left | BorderCoreFlag.Right | BorderCoreFlag.Adjust;
					case InternalBorder.Top:
						return BorderCoreFlag.Bottom | BorderCoreFlag.Top | BorderCoreFlag.Adjust;
					case InternalBorder.Right:
						return BorderCoreFlag.Left | BorderCoreFlag.Right | BorderCoreFlag.Adjust;
					case InternalBorder.Bottom:
						return BorderCoreFlag.Bottom | BorderCoreFlag.Top | BorderCoreFlag.Adjust;
					}
				}
			return BorderCoreFlag.Adjust | BorderCoreFlag.Left | BorderCoreFlag.Right | BorderCoreFlag.Bottom | BorderCoreFlag.Top;
			}
		/// <summary>
		/// A background adornment that reports Paint ends the work. Otherwise a color that is not
		/// fully opaque first lets the host paint beneath it, and then the color is filled over r.
		/// </summary>
		internal static void DrawBack(ref	PaintInfo pi, ref Rectangle r, IAdornment AdornmentBack, Color clrBack, IAdornmentHost host) {
			if(AdornmentBack != null)
				if((AdornmentBack.Draw(AdornmentItem.Background, pi.gx, ref r, ref pi.adornmentInfo, ref pi) & AdornmentFlags.Paint) != 0)
					return;
			ToolBorder toolBorder = pi.adornmentInfo.toolBorder;
			if(clrBack.A != 255) {
				if(host != null)
					host.PaintBackground(ref pi, ref r, toolBorder);
				}
			Brush brush = new SolidBrush(clrBack);
			pi.gx.FillRectangle(brush, r);
			brush.Dispose();
			}
		/// <summary>
		/// Maps the public type to core edge parts; any value not listed, such as None, gives
		/// BorderCoreType.None.
		/// </summary>
		BorderCoreType CalcCoreType() {
			switch(m_Type) {
				case BorderType.Color:			return BorderCoreType.Outer | BorderCoreType.Flat;
				case BorderType.Dark:			return BorderCoreType.DarkOuter;
				case BorderType.Light:			return BorderCoreType.LightOuter;
				case BorderType.SunkenOuter:	return BorderCoreType.SunkenOuter;
				case BorderType.SunkenInner:	return BorderCoreType.SunkenInner;
				case BorderType.RaisedOuter:	return BorderCoreType.RaisedOuter;
				case BorderType.RaisedInner:	return BorderCoreType.RaisedInner;
				case BorderType.Raised:			return BorderCoreType.RaisedInner  | BorderCoreType.RaisedOuter;
				case BorderType.Sunken:			return BorderCoreType.SunkenInner  | BorderCoreType.SunkenOuter;
				case BorderType.Etched:			return BorderCoreType.RaisedInner  | BorderCoreType.SunkenOuter;
				case BorderType.Bump  :			return BorderCoreType.SunkenInner  | BorderCoreType.RaisedOuter;
				}
			return BorderCoreType.None;
			}
		/// <summary>
		/// Like CalcCoreType with raised and sunken parts swapped; Color, Dark, Light, Etched and
		/// Bump come out unchanged.
		/// </summary>
		BorderCoreType CalcCoreTypeInverted() {
			switch(m_Type) {
				case BorderType.Color:			return BorderCoreType.Outer | BorderCoreType.Flat;
				case BorderType.Dark:			return BorderCoreType.DarkOuter;
				case BorderType.Light:			return BorderCoreType.LightOuter;
				case BorderType.SunkenOuter:	return BorderCoreType.RaisedOuter;
				case BorderType.SunkenInner:	return BorderCoreType.RaisedInner;
				case BorderType.RaisedOuter:	return BorderCoreType.SunkenOuter;
				case BorderType.RaisedInner:	return BorderCoreType.SunkenInner;
				case BorderType.Raised:			return BorderCoreType.SunkenInner  | BorderCoreType.SunkenOuter;
				case BorderType.Sunken:			return BorderCoreType.RaisedInner  | BorderCoreType.RaisedOuter;
				case BorderType.Etched:			return BorderCoreType.RaisedInner  | BorderCoreType.SunkenOuter;
				case BorderType.Bump  :			return BorderCoreType.SunkenInner  | BorderCoreType.RaisedOuter;
				}
			return BorderCoreType.None;
			}
		}
	}
