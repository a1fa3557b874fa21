using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
    /// <summary>
    /// Encapsulates event arguments for the command event. This class cannot be inherited.
    /// </summary>
    public sealed class CommandsEventArgs : System.EventArgs
    {
        /// <summary>
        /// Public fields rather than properties, so handlers can change bContinue, size and
        /// objExtra in place and the raiser sees the result.
        /// </summary>
        public CommandEventNotify nNotify;
        public int nPos;
        public int nID;
        public int nPos2;
        public int nID2;
        public object objSource;
        public System.Drawing.Size size;
        public object objExtra;
        public bool bContinue;

        /// <summary>
        /// Creates a CommandEventArgs object from the specified information. This constructor is reserved for the system.
        /// </summary>
        /// <param name="nID">The ID of the command that was clicked.</param>
        /// <param name="nID2">The ID of the command that was added. This can be -1.</param>
        public CommandsEventArgs(int nID, int nID2)
        {
            // This overload never sets positions or a source, so handlers must not depend on
            // objSource being anything but null here.
            nNotify = CommandEventNotify.Click;
            this.nID = nID;
            this.nID2 = nID2;
            // -1 marks "no position"; handlers compare against -1 rather than zero.
            nPos = nPos2 = -1;
            objSource = null;
        }

        /// <summary>
        /// Creates a CommandsEventArgs object from the specified information. This constructor is reserved for the system.
        /// </summary>
        /// <param name="objSource">The owner of the command.</param>
        /// <param name="nPos">The position of the command clicked.</param>
        /// <param name="nID">The ID of the command clicked.</param>
        /// <param name="nPos2">The position of the command that was added. This can be -1.</param>
        /// <param name="nID2">The ID of the command that was added. This can be -1.</param>
        public CommandsEventArgs(object objSource, int nPos, int nID, int nPos2, int nID2)
        {
            // Notify is always Click from both constructors; other notify kinds must be assigned
            // after construction.
            nNotify = CommandEventNotify.Click;
            this.nID = nID;
            this.nID2 = nID2;
            this.nPos = nPos;
            this.nPos2 = nPos2;
            this.objSource = objSource;
        }
    }
}
