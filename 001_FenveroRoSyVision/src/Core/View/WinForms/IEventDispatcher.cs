using System;
using System.Windows.Forms;

namespace Fenvero.RoSyVision.Core.View.WinForms
{
    /// <summary>
    /// Represents a dispatcher forwarding control events to figures.
    /// </summary>
    public interface IEventDispatcher
    {
        /// <summary>
        /// Gets the figure which owns the focus.
        /// </summary>
        IFigure FocusOwner { get; }

        /// <summary>
        /// Gets a value indicating whether a figure has captured the mouse.
        /// </summary>
        bool IsCaptured { get; }

        /// <summary>
        /// Sets the control whose events are dispatched.
        /// </summary>
        Control Control { set; }

        /// <summary>
        /// Sets the root figure.
        /// </summary>
        IFigure Root { set; }

        /// <summary>
        /// Focus events name no figure. FocusOwner tells which figure holds the focus.
        /// </summary>
        void DispatchFocusGained( EventArgs e );

        void DispatchFocusLost( EventArgs e );

        void DispatchKeyDown( KeyEventArgs keyEvent );

        void DispatchKeyUp( KeyEventArgs keyEvent );

        /// <summary>
        /// Press, release, double click and move carry a Handled flag that handlers can set. Wheel,
        /// hover, enter and exit do not.
        /// </summary>
        void DispatchMouseDown( HandledMouseEventArgs mouseEvent );

        void DispatchMouseUp( HandledMouseEventArgs mouseEvent );

        void DispatchMouseDoubleClicked( HandledMouseEventArgs mouseEvent );

        void DispatchMouseWheel( MouseEventArgs mouseEvent );

        void DispatchMouseMove( HandledMouseEventArgs mouseEvent );

        /// <summary>
        /// Hover, enter and exit take plain EventArgs and carry no mouse position, so a handler
        /// must get the position elsewhere.
        /// </summary>
        void DispatchMouseHover( EventArgs mouseEvent );

        void DispatchMouseEntered( EventArgs mouseEvent );

        void DispatchMouseExited( EventArgs mouseEvent );

        /// <summary>
        /// Captures the mouse for the specified figure.
        /// </summary>
        void SetCapture( IFigure figure );

        /// <summary>
        /// Releases the mouse capture.
        /// </summary>
        void ReleaseCapture();

        /// <summary>
        /// Requests the focus for the specified figure.
        /// </summary>
        void RequestFocus( IFigure figure );

        /// <summary>
        /// Requests to remove the focus from the specified figure.
        /// </summary>
        void RequestRemoveFocus( IFigure figure );

        /// <summary>
        /// Updates the cursor.
        /// </summary>
        void UpdateCursor();
    }
}
