/*
 * Manages toolbar-style commands whose definitions come from a resource set and whose glyphs sit
 * side by side in one horizontal image strip. Init reads the binary "Commands" resource and sizes
 * the command array. Commands inside the resource range are built lazily by position, while later
 * ones are appended after them and found by linear search. ProcessPush and PushCommand update
 * check states for two-state, group and selector commands and raise CommandEvent or CommandChange.
 * Serialize saves only flagged parts: dirty commands and, after picture edits, the strip. The
 * static CmdUI is shared by every instance and shows menus.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public sealed class CommandBar : System.MarshalByRefObject, ICommandBar, IDisposable, IPersistable
	{
		/// <summary>
		/// Current resource source, holding the resource set plus a stream and reader over its
		/// decoded "Commands" bytes; lazily created commands are built from it, and Merge swaps it
		/// temporarily.
		/// </summary>
		ResourceStreamInfo m_src;
		/// <summary>
		/// m_cCmds counts the used slots in m_pCmds and m_cCmdsRes how many come from the resource;
		/// resource commands sit at position ID minus m_nResOrg, and appended ones follow from
		/// m_cCmdsRes onward.
		/// </summary>
		internal int m_cCmds;
		internal int m_cCmdsRes;
		Command[] m_pCmds;
		internal int m_nResOrg;
		internal int m_nResLast;
		/// <summary>
		/// Next index handed out by ReserveCommands.
		/// </summary>
		internal int m_nReserved;
		internal Image m_imgResource;
		/// <summary>
		/// Glyph cell width comes from Init; m_cyImg is taken from the strip's height once it
		/// loads.
		/// </summary>
		internal int m_cxImg;
		internal int m_cyImg;
		internal ICommandPaint m_pPaint;
		internal CommandBar.Flags m_nFlags;
		/// <summary>
		/// Static, so the UI object and client flag are shared by every CommandBar; m_bIsClient
		/// gates eager strip loading and CommandChange events.
		/// </summary>
		internal static ICommandUI m_objUI;
		internal static bool m_bIsClient;
		internal System.Drawing.Color m_colTransparent;
		internal CultureInfo m_culture;
		CommandEventHandler m_evtCommand;
		CommandEventHandler m_evtCommandChange;
		DrawItemCmdEventHandler m_evtDrawItem;
		MeasureItemCmdEventHandler m_evtMeasureItem;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ICommandUI CmdUI
		{
			// Also caches IsClient and gives the same UI to PaintXP, so one assignment updates all
			// three.
			set
			{
				m_objUI = value;
				m_bIsClient = m_objUI.IsClient;
				PaintXP.uic = value;
			}
			get
			{
				return m_objUI;
			}
		}

		/// <summary>
		/// Persistence flags: Commands saves dirty commands from position 0, AddedCommands only
		/// those after the resource range, Indices saves the glyph strip, and IgnoreDirty stops
		/// picture edits from setting Indices. User is zero and marks no section.
		/// </summary>
		[Flags]
		internal enum Flags
		{
			User=0,
			Commands=1,
			Indices=2,
			AddedCommands=4,
			IgnoreDirty=16
		}

		// Public Constructors
		public CommandBar()
		{
			PaintXP pPainter = new PaintXP();
			m_pPaint = pPainter;
			m_culture = CultureInfo.InvariantCulture;
		}

		public void Dispose()
		{
			if (m_pPaint != null)
			{
				m_pPaint.Dispose();
				m_pPaint = null;
			}
			if (m_imgResource != null)
			{
				m_imgResource.Dispose();
				m_imgResource = null;
			}
			// Closes the reader and stream that Init opened for the current resource source.
			if (m_src.reader != null)
			{
				m_src.reader.Close();
				m_src.stream.Close();
			}
		}

		// ICommandBar Implementation

		// GetPainter, SetPainter
		ICommandPaint ICommandBar.Painter
		{
			get 
			{
				return m_pPaint;
			}
			set 
			{
				m_pPaint = value;
			}
		}

		void IPersistable.Serialize(bool saving, IPersistBase pers)
		{
			// User-level persistence skips the bar entirely.
			if ((pers.Flags & PersFlags.User) != 0)
				return;

			// Flags go first so a load knows which sections follow.
			m_nFlags = (Flags)pers.Serialize( "Flags", m_nFlags, Flags.User );
			if ((m_nFlags & (Flags.Commands|Flags.AddedCommands)) != 0)
			{
				if (saving)
				{
					pers.Serialize( "Commands", ref m_cCmds, 0 );
					int nMax = m_cCmds;
					// With Commands set every position is scanned; with only AddedCommands the
					// scan starts after the resource commands. Either way only Dirty commands are
					// written.
					int nCmdStart = (m_nFlags & Flags.Commands) != 0 ? 0 : m_cCmdsRes;
					for ( int nPos = nCmdStart ; nPos < nMax ; ++nPos )
					{
						Command pCmd = m_pCmds[nPos];
						if (pCmd != null && (pCmd.m_State & CommandState.Dirty) != 0)
						{
							pers.Serialize( "Pos", ref pCmd.m_nPos, 0 );
							pers.Serialize( "ID", ref pCmd.m_nID, 0 );
							pers.Serialize( "Command", pCmd, null, ObjFlags.None );
						}
					}
					// A position of -1 ends the list; the load loop stops on it.
					nCmdStart = -1;
					pers.Serialize( "", ref nCmdStart, 0 );
				}
				else
				{
					int nNewCmd = 0;
					int nCommand = 0;
					int nPos = 0;
					pers.Serialize( "Commands", ref nNewCmd, 0 );
					// The array only grows; a smaller saved count keeps the array but still lowers
					// m_cCmds.
					if (nNewCmd > m_cCmds)
						Grow( nNewCmd );
					m_cCmds = nNewCmd;
					for (;;)
					{
						pers.Serialize( "Pos", ref nPos, 0 );
						if (nPos == -1)
							break;

						pers.Serialize( "ID", ref nCommand, 0 );
						// Each loaded command replaces whatever held its slot, including one built
						// lazily from the resource.
						Command pCmd = new Command(this, nPos, nCommand);
						m_pCmds[nPos] = pCmd;
						pers.Serialize( "Command", pCmd, null, ObjFlags.None );
						if ( ! saving )
						{
							// A loaded sub-command list gets its owning bar and command ID
							// restored here.
							if (pCmd.m_SubCommandID != null)
							{
								pCmd.m_SubCommandID.m_Cmds = this;
								pCmd.m_SubCommandID.m_nID = nCommand;
							}
						}
					}
				}
			}
			if ((m_nFlags & Flags.Indices) != 0)
			{
				Image imgGlyphs = null;

				if (saving)
				{
					Graphics g;
					// Redraws the strip onto a bitmap whose background is the transparent colour,
					// so transparent pixels are saved as that colour; loading keys them out again
					// with MakeTransparent.
					imgGlyphs = CreateBar( m_imgResource, m_imgResource.Width, m_cyImg, out g);

					pers.Serialize( "ColorTransparent", ref m_colTransparent, Color.Empty );
					pers.Serialize ("Picture", ref imgGlyphs, ObjFlags.None);
					// The Graphics and bitmap from CreateBar belong to this method and are
					// released once saved.
					g.Dispose();
					imgGlyphs.Dispose();
				}
				else
				{
					pers.Serialize ("ColorTransparent", ref m_colTransparent, Color.Empty);
					pers.Serialize ("Picture", ref imgGlyphs, ObjFlags.None);
					// The loaded picture replaces the strip, and the colour saved with it becomes
					// transparent again.
					m_imgResource = imgGlyphs;
					((Bitmap)m_imgResource).MakeTransparent (m_colTransparent);
				}
			}
		}

		// LoadTransparentBitmap
		Bitmap ICommandBar.LoadTransparentBitmap (string sName, out Color colTransparent)
		{
			// Without a resource set there is nothing to load; callers get null and an empty
			// colour.
			if (m_src.resourceSet == null)
			{
				colTransparent = Color.Empty;
				return null;
			}

			Bitmap img = (Bitmap)m_src.resourceSet.GetObject (sName);

			// The key colour is made transparent in the resource's own bitmap, and the caller
			// receives a clone of it.
			colTransparent = TransparentColor (img);

			return (Bitmap)((Image)img).Clone();
		}

		internal static Color TransparentColor( Bitmap img )
		{
			// The top-left pixel is taken as the background colour; e.g. a magenta corner makes
			// every magenta pixel transparent, in place.
			Color colTransparent = img.GetPixel(0,0);
			img.MakeTransparent(colTransparent);
			return colTransparent;
		}

		// DelayedInit
		internal void LoadIndices()
		{
			// Loads the "Image" resource only once; m_cxImg must already be set by Init, since the
			// painter receives it together with the strip height.
			if (m_imgResource == null)
				m_imgResource = ((ICommandBar)this).LoadTransparentBitmap( "Image", out m_colTransparent );

			m_cyImg = m_imgResource.Size.Height;
			m_pPaint.SetImage ( m_imgResource, m_cxImg, m_cyImg );
		}

		bool ICommandBar.DelayedInit(bool bLoad)
		{
			// Returns true only when this call loaded the strip: client instances load whenever
			// asked, others only when bLoad forces it.
			if (m_imgResource == null)
			{
				if (m_bIsClient || bLoad)
				{
					LoadIndices();
					return true;
				}
			}
			return false;
		}

		// Init
		void ICommandBar.Init (ResourceSet resSrc, int cxImg, int nResOrg, int nResLast, int nReserved)
		{
			// The old set is kept only to detect a repeated Init.
			ResourceSet resSrcOld = m_src.resourceSet;
			m_src.resourceSet = resSrc;
			object objCmds = m_src.resourceSet.GetObject ("Commands");
			byte[] arrCmdsLocal;
			// The "Commands" resource may be a Base64 string or raw bytes; both become the same
			// read-only byte stream.
			if (objCmds is string)
				arrCmdsLocal = Convert.FromBase64String ((string)objCmds);
			else
				arrCmdsLocal = (byte[])objCmds;

			m_src.stream = new MemoryStream (arrCmdsLocal, false);

			m_src.reader = new BinaryReader (m_src.stream);
		
			// A repeated Init with nResOrg -1 only relocalizes: texts of already built resource
			// commands are reloaded from string resources keyed by position, so position 7 reads
			// key "7". Counts and ranges stay unchanged.
			if (resSrcOld != null && nResOrg == -1)
			{
				for (int n = 0 ; n < m_cCmdsRes ; ++n)
				{
					Command pCmd = m_pCmds[n];
					if (pCmd != null)
						pCmd.m_sText = resSrc.GetString( n.ToString(m_culture) );
				}
				return;
			}
			// The stream starts with the resource command count. m_cCmds keeps an earlier nonzero
			// value, such as one set by a load, and otherwise takes that count.
			m_cCmdsRes = m_src.reader.ReadInt32();
			if (m_cCmds == 0)
				m_cCmds = m_cCmdsRes;
			m_nResOrg = nResOrg;
			// -1 makes m_nResLast equal the resource command count.
			m_nResLast = nResLast == -1 ? m_cCmdsRes : nResLast;
			m_nReserved = nReserved;
			// An existing array is kept, so a load that grew it is not undone.
			if (m_pCmds == null)
				m_pCmds = new Command[m_cCmds];
			m_cxImg = cxImg;
			// Only client instances load the glyph strip now; others wait for DelayedInit.
			if (m_bIsClient)
				LoadIndices();
		}

		int ICommandBar.Merge (ResourceSet resSrc, int cCmds)
		{
			// The current source is saved so it can be restored after the merged commands are
			// read.
			ResourceSet			resSrcOld = m_src.resourceSet;
			MemoryStream		memstreamOld = m_src.stream;
			BinaryReader		readerOld = m_src.reader;

			m_src.resourceSet = resSrc;
			object objCmds = m_src.resourceSet.GetObject ("Commands");
			byte[] arrCmdsLocal;
			if (objCmds is string)
				arrCmdsLocal = Convert.FromBase64String ((string)objCmds);
			else
				arrCmdsLocal = (byte[])objCmds;
			m_src.stream = new MemoryStream (arrCmdsLocal, false);
			m_src.reader = new BinaryReader (m_src.stream);
			// The merged resource's glyphs are appended to the strip; iImg, the index of its first
			// glyph, is passed to each new command.
			Bitmap img = ((ICommandBar)this).LoadTransparentBitmap ("Image", out m_colTransparent);
			int iImg = AddPicture (img);
			img.Dispose();
			// IDs are reserved before the array grows; the first reserved index is also the
			// method's result.
			int indArrCommands = ((ICommandBar)this).ReserveCommands (cCmds);
			// Grows to exactly the needed size, e.g. 40 commands plus 12 merged gives 52 slots.
			Grow (m_cCmds + cCmds);
			for (int n = 0 ; n < cCmds ; ++n)
			{
				// The commands must be built before m_src is restored, because they receive the
				// merged source by ref.
				Command pCmdNew = new Command (this, ref m_src, m_cCmds, n, indArrCommands, true, iImg);
				m_pCmds[m_cCmds++] = pCmdNew;
			}
			// Only the temporary stream and reader are closed; the saved source is put back
			// unchanged.
			m_src.stream.Close();
			m_src.reader.Close();
			m_src.resourceSet = resSrcOld;
			m_src.stream = memstreamOld;
			m_src.reader = readerOld;

			return indArrCommands;
		}

		// Font
		public Font Font
		{
			set
			{
				m_pPaint.Font = value;
			}
			get
			{
				return m_pPaint.Font;
			}
		}

		// CommandPaintStyle
		public CommandPaintStyle CommandPaintStyle
		{
			set
			{
				m_pPaint.Style = value;
			}
			get
			{
				return m_pPaint.Style;
			}
		}

		// AddCommand
		public Command AddCommand (int nID)
		{
			// IDs outside the resource range are marked dirty and set AddedCommands, so Serialize
			// saves them; with m_nResOrg 100, ID 90 is dirty.
			bool bDirty = nID < m_nResOrg || nID > m_nResLast;
			// Grows by ten slots when the array is full or does not exist yet.
			if (m_pCmds == null || m_cCmds == m_pCmds.Length)
				Grow (m_cCmds + 10);
			Command pCmd = new Command (this, m_cCmds, nID);
			if (bDirty)
			{
				m_nFlags |= Flags.AddedCommands;
				pCmd.m_State |= CommandState.Dirty;
			}
			m_pCmds[m_cCmds++] = pCmd;
			return pCmd;
		}

		// operator []
		public Command this[int nID]
		{
			get
			{
				int nPos;

				// Fast path: with m_nResOrg 100 and 50 resource commands, ID 120 maps to position
				// 20 and is built on first access.
				nPos = nID - m_nResOrg;
				if (nID >= m_nResOrg && nPos < m_cCmdsRes)
					return GetFromPos (nPos);

				// Other IDs are searched among appended commands; an unknown ID is added, so
				// reading the indexer can grow the bar.
				nPos = ((ICommandBar)this).GetCommandPosFromID (nID);
				Command pCmd = nPos == -1 ? AddCommand (nID) : m_pCmds[nPos];

				return pCmd;
			}
		}

		// GetPosFromID
		int ICommandBar.GetCommandPosFromID (int nID)
		{
			return GetPosFromID (nID);
		}

		private int GetPosFromID (int nID)
		{
			// node by ID
			if (nID >= m_nResOrg)
			{
				int nPos = nID - m_nResOrg;
				if (nPos < m_cCmdsRes)
					return nPos;
			}
			// Appended commands are scanned linearly; -1 means not found.
			for ( int nPos = m_cCmdsRes ; nPos < m_cCmds ; ++nPos )
			{
				Command pCmd = m_pCmds[nPos];
				if (pCmd != null && pCmd.m_nID == nID)
					return nPos;
			}
			return -1;
		}

		// GetCommandFromPos
		Command ICommandBar.GetCommandFromPos (int nPos)
		{
			return GetFromPos (nPos);
		}

		private Command GetFromPos (int nPosDim)
		{
			// does not exist, add
			Command pcmdBarGlyph = m_pCmds[nPosDim];
			// Resource commands are created from m_src the first time their position is requested.
			if (pcmdBarGlyph == null)
				pcmdBarGlyph = m_pCmds[nPosDim] = new Command (this, ref m_src, nPosDim, m_nResOrg);

			return pcmdBarGlyph;
		}

		// ProcessPush
		int ICommandBar.ProcessPush(object objSrc, int nPosDim, ICommand objCommand, out int nGroupOffset)
		{
			return ProcessPush(objSrc, nPosDim, objCommand, out nGroupOffset);
		}

		internal int ProcessPush (object objSrc, int nPosDim, ICommand objCommand, out int nGroupOffset)
		{
			Command pCmd = objCommand as Command;
			int nCmd = pCmd.ID;
			bool bOpen = false;
			int nPosOld = -1;
			int nOldCmd = -1;
			nGroupOffset = 0;

			int nCmdReturn;
			// Virtual list entries report the negated position, e.g. position 3 yields -3, which
			// is also stored as the list's selection.
			if ((pCmd.m_Style & CommandStyle.VirtualList) != 0)
			{
				pCmd.m_SubCommandID.m_nSelected = -nPosDim;
				bOpen = true;
				nCmdReturn = -nPosDim;
			}
			else
			{
				nCmdReturn = nCmd;
				if ((pCmd.m_Style & (CommandStyle.TwoState | CommandStyle.Group)) != 0)
				{
					// two-state button
					bool bGroup = (pCmd.m_Style & CommandStyle.Group) != 0;
					// An m_nSelPos of zero means the command has no parent selector.
					Command pParent = pCmd.m_nSelPos != 0 ? GetFromPos (pCmd.m_nSelPos) : null;

					// Selector list item: unchecks the first checked sibling listed by the parent,
					// checks this one and reports the parent's ID, with this command's ID as the
					// offset.
					if ((pCmd.m_State & CommandState.SelectorList) != 0)
					{
						foreach ( int nCommand in pParent.SubCommandID )
						{
							int iSib = GetPosFromID( nCommand );
							Command pcmbgSib = m_pCmds[iSib];
							if ((pcmbgSib.m_State & CommandState.Checked) != 0)
							{
								nPosOld = iSib;
								nOldCmd = nCommand;
								pcmbgSib.m_State &= ~CommandState.Checked;
								break;
							}
						}

						pCmd.m_State |= CommandState.Checked;
						
						nGroupOffset = nCmd;
						nCmdReturn = pParent.ID;
					}
					else if ((pCmd.m_State & CommandState.Checked) != 0 && ! bGroup)
					{
						// A checked two-state button outside a group simply toggles off.
						pCmd.m_State &= ~CommandState.Checked;
					}
					else
					{
						if (bGroup)
						{
							// A group walks back to its GroupHead, clearing every checked member
							// it passes and recording the last one cleared; nGroupOffset becomes
							// the distance to the head.
							int i;
							for ( i = nPosDim ; i >= 0 ; --i )
							{
								Command pcmbgSib = GetFromPos( i );
								if ((pcmbgSib.m_State & CommandState.Checked) != 0)
								{
									pcmbgSib.m_State &= ~CommandState.Checked;
									nPosOld = i;
									nOldCmd = pcmbgSib.m_nID;
								}
								if ((pcmbgSib.m_Style & CommandStyle.GroupHead) == CommandStyle.GroupHead)
								{
									nGroupOffset = nPosDim - i;
									break;
								}
							}
							// If nothing checked was found, the search continues forward until the
							// next head or a command outside the group.
							if (nPosOld == -1)
								for ( i = nPosDim + 1 ; i < m_cCmds ; ++ i)
								{
									Command pcmbgSib = GetFromPos( i );
									if ((pcmbgSib.m_Style & CommandStyle.GroupHead) == CommandStyle.GroupHead
										|| (pcmbgSib.m_Style & CommandStyle.Group) == 0)
									break;
									if ((pcmbgSib.m_State & CommandState.Checked) != 0)
									{
										pcmbgSib.m_State &= ~CommandState.Checked;
										nPosOld = i;
										nOldCmd = pcmbgSib.m_nID;
										break;
									}
								}
						}
						pCmd.m_State |= CommandState.Checked;
						// The reported code is this ID minus the offset; pushing ID 113 three
						// slots after its head yields 110.
						nCmdReturn = nCmd - nGroupOffset;
					}
					bOpen = true;
					// A Selector parent records the chosen ID and, with ChildImage, takes over the
					// child's glyph.
					if (pParent != null && (pParent.m_Style & CommandStyle.Selector) != 0)
					{
						pParent.m_SubCommandID.m_nSelected = nCmd;
						if ((pParent.m_Style & CommandStyle.ChildImage) != 0)
						{
							pParent.m_nPicture = pCmd.Picture;
						}
					}
				}
			}
			// CommandChange fires only when a check state changed, on client instances with
			// handlers.
			if (bOpen && m_bIsClient && m_evtCommandChange != null)
				OnCommandChange(objSrc, pCmd.m_nPos, nCmd, nPosOld, nOldCmd);

			return nCmdReturn;
		}

		// PushCommand
		bool ICommandBar.PushCommand(object objSrc, int posDim, ICommand objCommand, bool bSkipNotify, object objExtra)
		{
			if(objCommand == null) 
				return false;

			int nGroupOffset;
			// nCmd is the resolved code, which may be a group or parent code rather than the
			// command's own ID.
			int nCmd = ProcessPush( objSrc, posDim, objCommand, out nGroupOffset );

			ICommandList cmdlist = objCommand.List;
			// Commands without a sub-list fire CommandEvent at once; true is returned only when
			// the caller should open a menu.
			if (cmdlist == null || cmdlist.Count == 0)
			{
				OnCommandEvent(nCmd, nGroupOffset, objExtra);
				return false;
			}
			else
			{
				if (bSkipNotify)
				{
					// With notification forced, the command's own ID goes first and the resolved
					// code is passed as the second argument.
					OnCommandEvent(objCommand.ID, nCmd, objExtra);
					return false;
				}
				return true;
			}
		}

		// PushCommand second version
		void ICommandBar.PushCommand(object objSrc, int posDim, ICommand objCommand, Point pt, CommandEventHandler hndlEvent, CommandMenuFlags nFlags)
		{
			ICommandBar cmdbar = this;
			// The menu opens only when PushCommand found a sub-list and raised no event.
			if(!cmdbar.PushCommand(objSrc, posDim, objCommand, false, null))
				return;

			cmdbar.ShowCommandMenu(objCommand, posDim, objSrc, pt, hndlEvent, nFlags, null);
		}

		// DoPushCommand
		void ICommandBar.ShowCommandMenu(ICommand cmd, int nPosDim, object objSrc, Point pt, CommandEventHandler hndlPost, CommandMenuFlags nFlags, object objExtra)
		{
			if (cmd == null)
				cmd = GetFromPos (nPosDim);
			// CommandEvent handlers are handed to the shared UI, so menu selections reach the same
			// subscribers.
			CommandBar.m_objUI.ShowMenu (objSrc, pt, this, cmd, hndlPost, nFlags, m_evtCommand, objExtra);
		}

		// ReserveCommands
		int ICommandBar.ReserveCommands(int nCmds)
		{
			// Returns the current start and advances it: at 500, reserving 20 returns 500 and
			// leaves 520.
			int nPos = m_nReserved;
			m_nReserved += nCmds;
			return nPos;
		}

		// IgnoreDirty
		bool ICommandBar.IgnoreDirty
		{
			get
			{
				return (m_nFlags & Flags.IgnoreDirty) != 0;
			}
			set 
			{
				if (value)
					m_nFlags |= Flags.IgnoreDirty;
				else
					m_nFlags &= ~Flags.IgnoreDirty;
			}
		}

		private Bitmap CreateBar (Image img, int nx, int ny, out Graphics gr)
		{
			// After the fill, m_imgResource is drawn unscaled at the origin, so the current strip
			// keeps its own size and any extra width stays key colour for a new glyph. The caller
			// disposes the returned Graphics.
			Bitmap imgBar = new Bitmap (img, nx, ny);
			gr = Graphics.FromImage (imgBar);

			Brush brTransparent = new SolidBrush ( m_colTransparent );
			gr.FillRectangle (brTransparent, 0, 0, nx, ny);
			brTransparent.Dispose();
			gr.DrawImageUnscaled (m_imgResource, 0, 0);
			return imgBar;
		}

		public void ChangePicture (int n, Image img)	// 0-to-n
		{
			((ICommandBar)this).DelayedInit (true);
			if ((m_nFlags & Flags.IgnoreDirty) == 0)
				m_nFlags |= Flags.Indices;
			Graphics gr = Graphics.FromImage (m_imgResource);
			// Glyph n starts at n times the cell width: n 3 with 16-pixel cells draws at x 48.
			gr.DrawImageUnscaled (img, m_cxImg * n, 0, img.Width, m_imgResource.Height);
			gr.Dispose();
		}

		public int AddPicture (Image img)
		{
			((ICommandBar)this).DelayedInit (true);
			if ((m_nFlags & Flags.IgnoreDirty) == 0)
				m_nFlags |= Flags.Indices;

			int cx = m_imgResource.Width;
			int cy = m_imgResource.Height;
			Image imgNew = img;

			int cxImg = imgNew.Width;

			Graphics gr;
			// The new bitmap is wider by the added image, which lands at the old right edge.
			Bitmap imgBar = CreateBar (m_imgResource, cx + cxImg, cy, out gr);
			gr.DrawImageUnscaled (imgNew, cx, 0, cxImg, cy);
			gr.Dispose();
			m_imgResource.Dispose();
			// The key colour is applied again because CreateBar filled the new area with it; the
			// painter then receives the new strip.
			imgBar.MakeTransparent (m_colTransparent);
			m_imgResource = imgBar;
			m_pPaint.SetImage ( m_imgResource, m_cxImg, m_cyImg );
			// Returns the index of the first added glyph: a 160-pixel strip with 16-pixel cells
			// returns 10.
			return cx / m_cxImg;
		}

		private void Grow( int cMinCommands )
		{
			// Allocates exactly cMinCommands slots and copies the first m_cCmds entries.
			Command[]	pCmds = new Command[cMinCommands];
			if (m_pCmds != null)
				Array.Copy (m_pCmds, 0, pCmds, 0, m_cCmds);
			m_pCmds = pCmds;
		}

		// Events
		// CommandEvent
		public event CommandEventHandler CommandEvent
		{
			// Synchronized accessors lock on this instance while the delegate is combined or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				m_evtCommand += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				m_evtCommand -= value;
			}
		}

		// CommandChange
		public event CommandEventHandler CommandChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				m_evtCommandChange += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				m_evtCommandChange -= value;
			}
		}

		// DrawItem
		public event DrawItemCmdEventHandler DrawItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				m_evtDrawItem += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				m_evtDrawItem -= value;
			}
		}

		// MeasureItem
		public event MeasureItemCmdEventHandler MeasureItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				m_evtMeasureItem += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				m_evtMeasureItem -= value;
			}
		}

		// OnCommandEvent
		void ICommandBar.OnCommandEvent(CommandsEventArgs e)
		{
			OnCommandEvent(e);
		}

		internal void OnCommandEvent(CommandsEventArgs e)
		{
			if (m_evtCommand != null)
				m_evtCommand(this, e);
		}

		private void OnCommandEvent (int nCmd, int nGroupOffset, object objExtra)
		{
			// Arguments are built only when a handler is attached.
			if (m_evtCommand != null)
			{
				CommandsEventArgs e = new CommandsEventArgs (nCmd, nGroupOffset);
				e.objExtra = objExtra;
				m_evtCommand(this, e);
			}
		}

		// OnCommandChange
		void ICommandBar.OnCommandChange(object objSrc, int nPos, int nID, int nOldPos, int nOldID)
		{
			OnCommandChange(objSrc, nPos, nID, nOldPos, nOldID);
		}

		private void OnCommandChange (object objSrc, int nPos, int nID, int nOldPos, int nOldID)
		{
			if (m_evtCommandChange != null)
				m_evtCommandChange (this, new CommandsEventArgs (objSrc, nPos, nID, nOldPos, nOldID));
		}

		// OnDrawItem
		void ICommandBar.OnDrawItem (Graphics gr, Font font, int nPos, int nID, int x, int y, int width, int height, DrawItemCmdState nState, int dim)
		{
			if (m_evtDrawItem != null)
				m_evtDrawItem (this, new DrawItemCmdEventArgs (gr, font, new Rectangle (x, y, width, height), nPos, nState, nID, dim));
		}

		// OnMeasureItem
		void ICommandBar.OnMeasureItem(MeasureItemCmdEventArgs e)
		{
			// Defaults to an 18-by-18 item; handlers run afterwards and may change it.
			e.ItemWidth = 18;
			e.ItemHeight = 18;

			if (m_evtMeasureItem != null)
				m_evtMeasureItem(this, e);
		}
	}
}
