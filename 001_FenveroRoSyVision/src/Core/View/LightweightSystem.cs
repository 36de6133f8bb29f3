/*
 * Connects a WinForms Control to a figure tree. It owns a realized, opaque root figure with a
 * stack layout, a replaceable contents figure under that root, an update manager that is deferred
 * by default, and an event dispatcher created on first use. Attaching a control subscribes to its
 * resize, paint, keyboard, mouse and focus events: paint goes to the update manager, input goes to
 * the dispatcher, and mouse button and move events the dispatcher leaves unhandled go on to an
 * enclosing RoSyControl's dispatcher. Resizing the control resizes and revalidates the root, and
 * the root takes its colors and font from the control when it has none of its own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.View.WinForms;
using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.Util;
using Fenvero.RoSyVision.WinForms.Editor;
using Fenvero.RoSyVision.WinForms.Model.Graphics;
using System;
namespace Fenvero.RoSyVision.Core.View
{
  public class LightweightSystem
  {
    /// <summary>
    /// Serves as the top of the tree, so it supplies the system's update manager; that is how
    /// repaints and revalidation from every figure reach the control.
    /// </summary>
    protected class RootFigure : Figure
    {
      private LightweightSystem lightweightSystem;
      public RootFigure(LightweightSystem lightweightSystem)
      {
        this.lightweightSystem = lightweightSystem;
      }
      protected Control Canvas
      {
        get
        {
          return lightweightSystem.Control;
        }
      }
      public override Color? BackgroundColor
      {
        get
        {
          // An explicit color wins; otherwise the control's color is used, and null is returned
          // when there is no control.
          if (base.BackgroundColor.HasValue)
          {
            return base.BackgroundColor;
          }
          if (Canvas != null)
          {
            return Canvas.BackColor;
          }
          return null;
        }
      }
      public override Color? ForegroundColor
      {
        get
        {
          if (base.ForegroundColor.HasValue)
          {
            return base.ForegroundColor;
          }
          if (Canvas != null)
          {
            return Canvas.ForeColor;
          }
          return null;
        }
      }
      public override Fenvero.RoSyVision.Model.Graphics.IFont Font
      {
        get
        {
          if (base.Font != null)
          {
            return base.Font;
          }
          if (Canvas != null)
          {
            // The converted font is stored on the figure, so later lookups return it without
            // consulting the control again.
            base.Font = GraphicsConverter.ToIFont(Canvas.Font);
            return base.Font;
          }
          return null;
        }
      }
      public override UpdateManager UpdateManager
      {
        get
        {
          return lightweightSystem.UpdateManager;
        }
      }
      public override bool IsShowing
      {
        get
        {
          // The root is treated as always showing, whatever its visibility flag says.
          return true;
        }
      }
    }
    public LightweightSystem() : base()
    {
      // Init builds the root before the chained constructor assigns Control, which needs
      // rootFigure in order to size it.
      Init();
    }
    public LightweightSystem(Control control) : this()
    {
      Control = control;
    }
    public IFigure RootPaneFigure
    {
      get
      {
        return rootFigure;
      }
      set
      {
        // The update manager learns about the new root before the field changes.
        UpdateManager.Root = value;
        rootFigure = value;
      }
    }
    public Control Control
    {
      get
      {
        return canvas;
      }
      set
      {
        // Reassigning the same control returns early, so listeners are never added twice.
        if (canvas == value)
          return;
        // The old control no longer forwards paint and input into this system.
        if (canvas != null)
          RemoveListeners();
        // Listeners came off the old control while canvas still referred to it.
        canvas = value;
        UpdateManager.Control = value;
        if (eventDispatcher != null)
          eventDispatcher.Control = value;
        // Unhandled mouse events are forwarded only when the control sits directly inside a
        // RoSyControl that provides an IEventDispatcher service.
        RoSyControl roControl = canvas == null ? null : canvas.Parent as RoSyControl;
        if (roControl == null)
          parentEventDispatcher = null;
        else
          parentEventDispatcher = roControl.GetService(typeof(IEventDispatcher)) as IEventDispatcher;
        // A null control detaches the system.
        if (canvas == null)
          return;
        AddListeners();
        // The root takes the control's full size here, while later resizes use ClientSize.
        rootFigure.Size = canvas.Size;
        rootFigure.Revalidate();
      }
    }
    public UpdateManager UpdateManager
    {
      get
      {
        return updateManager;
      }
      set
      {
        // The new manager is handed the current root and control at once.
        updateManager = value;
        updateManager.Root = rootFigure;
        updateManager.Control = Control;
      }
    }
    public IFigure Contents
    {
      get
      {
        return contents;
      }
      set
      {
        // The previous contents are removed from the root before the new figure is added as its
        // last child.
        if (contents != null)
          rootFigure.Remove(contents);
        contents = value;
        rootFigure.Add(contents);
      }
    }
    public IEventDispatcher EventDispatcher
    {
      get
      {
        // Created on first use; going through the setter also gives it the root and the control.
        if (eventDispatcher == null)
        {
          EventDispatcher = CreateEventDispatcher();
          EventDispatcher.Control = canvas;
        }
        return eventDispatcher;
      }
      set
      {
        eventDispatcher = value;
        eventDispatcher.Root = rootFigure;
        eventDispatcher.Control = Control;
      }
    }
    #region Fields

    private Control canvas;
    private IEventDispatcher parentEventDispatcher;

    private IFigure contents;
    private IFigure rootFigure;

    private IEventDispatcher eventDispatcher;

    /// <summary>
    /// The default manager; assigning UpdateManager replaces it.
    /// </summary>
    private UpdateManager updateManager = new DeferredUpdateManager();
    #endregion

    /// <summary>
    /// Must mirror RemoveListeners handler for handler so that detaching a control leaves nothing
    /// subscribed.
    /// </summary>
    protected void AddListeners()
    {
      canvas.ClientSizeChanged += canvas_ClientSizeChanged;
      canvas.Paint += canvas_Paint;
      canvas.KeyDown += canvas_KeyDown;
      canvas.KeyUp += canvas_KeyUp;
      canvas.MouseDown += canvas_MouseDown;
      canvas.MouseUp += canvas_MouseUp;
      canvas.MouseDoubleClick += canvas_MouseDoubleClick;
      canvas.MouseWheel += canvas_MouseWheel;
      canvas.MouseMove += canvas_MouseMove;
      canvas.MouseHover += canvas_MouseHover;
      canvas.MouseEnter += canvas_MouseEnter;
      canvas.MouseLeave += canvas_MouseLeave;
      canvas.GotFocus += canvas_GotFocus;
      canvas.LostFocus += canvas_LostFocus;
    }

    protected void RemoveListeners()
    {
      canvas.ClientSizeChanged -= canvas_ClientSizeChanged;
      canvas.Paint -= canvas_Paint;
      canvas.KeyDown -= canvas_KeyDown;
      canvas.KeyUp -= canvas_KeyUp;
      canvas.MouseDown -= canvas_MouseDown;
      canvas.MouseUp -= canvas_MouseUp;
      canvas.MouseDoubleClick -= canvas_MouseDoubleClick;
      canvas.MouseWheel -= canvas_MouseWheel;
      canvas.MouseMove -= canvas_MouseMove;
      canvas.MouseHover -= canvas_MouseHover;
      canvas.MouseEnter -= canvas_MouseEnter;
      canvas.MouseLeave -= canvas_MouseLeave;
      canvas.GotFocus -= canvas_GotFocus;
      canvas.LostFocus -= canvas_LostFocus;
    }

    private void canvas_ClientSizeChanged(object sender, System.EventArgs e)
    {
      // Uses ClientSize so the root matches the drawable area.
      Size size = canvas.ClientSize;
      rootFigure.Size = size;
      rootFigure.Revalidate();
    }

    private void canvas_Paint(object sender, PaintEventArgs e)
    {
      Paint(e.Graphics);
    }
    private void canvas_KeyDown(object sender, KeyEventArgs e)
    {
      EventDispatcher.DispatchKeyDown(e);
    }
    private void canvas_KeyUp(object sender, KeyEventArgs e)
    {
      EventDispatcher.DispatchKeyUp(e);
    }
    private void canvas_MouseDown(object sender, MouseEventArgs e)
    {
      // The copy starts with Handled set to false; if the figure dispatcher leaves it that way,
      // the same arguments, in this control's client coordinates, go to the parent dispatcher.
      HandledMouseEventArgs e2 = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, false);
      EventDispatcher.DispatchMouseDown(e2);
      if (!e2.Handled && parentEventDispatcher != null)
      {
        parentEventDispatcher.DispatchMouseDown(e2);
      }
    }

    private void canvas_MouseUp(object sender, MouseEventArgs e)
    {
      HandledMouseEventArgs e2 = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, false);
      EventDispatcher.DispatchMouseUp(e2);
      if(!e2.Handled && parentEventDispatcher != null)
      {
        parentEventDispatcher.DispatchMouseUp(e2);
      }
    }

    private void canvas_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      HandledMouseEventArgs e2 = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, false);
      EventDispatcher.DispatchMouseDoubleClicked(e2);
      if (!e2.Handled && parentEventDispatcher != null)
      {
        parentEventDispatcher.DispatchMouseDoubleClicked(e2);
      }
    }
    private void canvas_MouseWheel(object sender, MouseEventArgs e)
    {
      // Wheel, hover, enter, leave, key and focus events are never forwarded to the parent
      // dispatcher.
      EventDispatcher.DispatchMouseWheel(e);
    }
    private void canvas_MouseMove(object sender, MouseEventArgs e)
    {
      HandledMouseEventArgs e2 = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, false);
      EventDispatcher.DispatchMouseMove(e2);
      if(!e2.Handled && parentEventDispatcher != null)
      {
        parentEventDispatcher.DispatchMouseMove(e2);
      }
    }
    private void canvas_MouseHover(object sender, System.EventArgs e)
    {
      EventDispatcher.DispatchMouseHover(e);
    }
    private void canvas_MouseEnter(object sender, System.EventArgs e)
    {
      EventDispatcher.DispatchMouseEntered(e);
    }
    private void canvas_MouseLeave(object sender, System.EventArgs e)
    {
      EventDispatcher.DispatchMouseExited(e);
    }
    private void canvas_GotFocus(object sender, System.EventArgs e)
    {
      EventDispatcher.DispatchFocusGained(e);
    }
    private void canvas_LostFocus(object sender, System.EventArgs e)
    {
      EventDispatcher.DispatchFocusLost(e);
    }

    protected IEventDispatcher CreateEventDispatcher()
    {
      return new BasicEventDispatcher();
    }

    protected RootFigure CreateRootFigure()
    {
      RootFigure root = new RootFigure(this);
      // Realizing the root up front makes every figure added to it realized at once through Add.
      root.AddNotify();
      root.IsOpaque = true;
      root.LayoutManager = new StackLayout();
      return root;
    }

    protected void Init()
    {
      RootPaneFigure = CreateRootFigure();
    }

    public void Paint(Graphics graphics)
    {
      // Repainting is left entirely to the update manager, which works from the clip of this paint
      // request.
      UpdateManager.Paint(graphics);
    }
  }
}
