using System.Drawing;

namespace SysaVo.ChartFX.Base {
/// <summary>
/// Win32-style rectangle kept as edges, not as origin plus size, so Width and Height can go
/// negative when right &lt; left.
/// </summary>
public struct RECT
{
	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.left"]/*' />
	/// <devdoc>
	///    Specifies the x-coordinate of the upper-left corner
	///    of the rectangle.
	/// </devdoc>
	public int left;
	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.top"]/*' />
	/// <devdoc>
	///    Specifies the y-coordinate of the upper-left corner
	///    of the rectangle.
	/// </devdoc>
	public int top;
	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.right"]/*' />
	/// <devdoc>
	///    Specifies the x-coordinate of the lower-right corner
	///    of the rectangle.
	/// </devdoc>
	public int right;
	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.bottom"]/*' />
	/// <devdoc>
	///    Specifies the y-coordinate of the lower-right corner
	///    of the rectangle.
	/// </devdoc>
	public int bottom;

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.RECT"]/*' />
	/// <devdoc>
	///    Constructor to initialize all properties
	/// </devdoc>
	public RECT( int l, int t, int r, int b ) {
		left   = l;
		top    = t;
		right  = r;
		bottom = b;
	}
	
	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.IsEmpty"]/*' />
	/// <devdoc>
	///    returns if rectangle is empty (width and height are 0).
	/// </devdoc>
	public bool IsEmpty() {
		// Counts as empty only when both width and height are zero. A rectangle 10 wide and 0 high
		// is not empty.
		return (left == right) && (top == bottom);
	}

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.Width"]/*' />
	/// <devdoc>
	///    Retrieves the width of the rectangle.
	/// </devdoc>
	public int Width {
	    get { return right - left;}
	}

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.Height"]/*' />
	/// <devdoc>
	///    Retrieves the height of the rectangle.
	/// </devdoc>
	public int Height {
	    get { return bottom - top;}
	}

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.Inflate"]/*' />
	/// <devdoc>
	///    Inflate rectangle by nx,ny on each horz. and vert side.
	/// </devdoc>
	public void Inflate( int nx, int ny ) {
		this.left -= nx;
		this.right += nx;
		this.top -= ny;
		this.bottom += ny;
	}

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.ToRectangle"]/*' />
	/// <devdoc>
	///    Converts to a Rectangle.
	/// </devdoc>
    public static implicit operator Rectangle( RECT r ) {
        // Converts edges to origin and size. For example (2,3,12,8) becomes X=2, Y=3, W=10, H=5.
        return new Rectangle( r.left, r.top, r.right-r.left, r.bottom-r.top );
    }

    /// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.ToString"]/*' />
    public override string ToString() {
        return string.Format( "{0},{1},{2},{3}", left, top, right, bottom );
    }

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.SetEmpty"]/*' />
	/// <devdoc>
	///    Initializes a rectangle to an empty state, in which all
	///    properties are set to a value of zero.
	/// </devdoc>
	public void SetEmpty() {
		this.left = this.top = this.right = this.bottom = 0;
	}

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.SetRect"]/*' />
	/// <devdoc>
	///    Sets values of all rect members.
	/// </devdoc>
	public void SetRect(int l, int t, int r, int b) {
		this.left   = l;
		this.top    = t;
		this.right  = r;
		this.bottom = b;
	}

    /// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.Contains"]/*' />
    /// <devdoc>
    ///    Returns true if p is inside the rectangle.
    /// </devdoc>
    public bool Contains(Point p) {
            // Edges are inclusive on all four sides, unlike Rectangle.Contains, which excludes
            // right and bottom.
            return ((p.X >= this.left) && (p.X <= this.right) && 
            	    (p.Y >= this.top) && (p.Y <= this.bottom));
    }

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.InflateRectangle"]/*' />
	/// <devdoc>
	///    The given rectangle is resized relative to the size of the current Win32
	///    rectangle size. We shift the rectangle to left and top and extend by
	///    left + right and top + bottom respectively. The width and hight will be
	///    equal to Width + (left + right) and
	///    Height + (t + b) respectively.
	/// </devdoc>
    public void InflateRectangle(ref Rectangle r) {
            // Here the four fields act as border widths, not coordinates. Left 2 and right 3 turn
            // X=10, W=20 into X=8, W=25.
            r.X -= left;
            r.Y -= top;
            r.Width  += left + right;
            r.Height += top + bottom;
	}	

    /// <summary>
    /// The inverse of InflateRectangle. Width or Height can go negative if the borders exceed the
    /// size.
    /// </summary>
    public void DeflateRectangle(ref Rectangle r) {
            r.X += left;
            r.Y += top;
            r.Width  -= left + right;
            r.Height -= top + bottom;
	}	

    /// <summary>
    /// Applies only the horizontal borders, only the vertical ones, or both.
    /// </summary>
    public void DeflateRectangle(ref Rectangle r, bool bHorz, bool bVert) {
		if (bHorz) {
	        r.X += left;
	        r.Width  -= left + right;
		}
		if (bVert) {
	        r.Y += top;
	        r.Height -= top + bottom;
		}
	}	

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.GetHashCode"]/*' />
	/// <devdoc>
	/// <para>Returns a hashcode for this RECT structure.</para>
	/// </devdoc>
	public override int GetHashCode() {
		// An unchecked sum, so overflow wraps instead of throwing. Different rectangles with equal
		// sums share a hash.
		return unchecked( left + top + right + bottom );
	}

	/// <include file='doc\RECT.uex' path='docs/doc[@for="RECT.Equals"]/*' />
	/// <devdoc>
	/// <para>Returns a value indicating whether the specified object is a
	///    RECT structure
	///    and is equivalent to this RECT structure.</para>
	/// </devdoc>
	public override bool Equals(object obj) {
	    // The type check rejects boxed values of any other type before the unboxing cast.
	    if (obj == null || this.GetType() != obj.GetType())
    		return false;
        RECT r = (RECT) obj;
		return left == r.left && top == r.top && right == r.right && bottom == r.bottom;
	}
}
}
