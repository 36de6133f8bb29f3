using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Fenvero.Util;
using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Core.Editor;

namespace Fenvero.RoSyVision.WinForms.Editor
{
    /// <summary>
    /// RoSyVision container control.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class RoSyControl : UserControl, IEditor, IServiceProvider
    {
      #region fields/constants

      private RoSyEditor roSyEditor = null;
      
      private static readonly ILog log = LogManager.GetLogger(
        MethodBase.GetCurrentMethod().DeclaringType);
      private static MethodInfo beginUpdateMethod;
      private static MethodInfo endUpdateMethod;

      private static readonly object EventEditorCreated = new object();

      private bool mouseWheelHack;
      private bool savedVScroll;
      private bool savedHScroll;

      private bool verticalScrollVisible;
      private bool horizontalScrollVisible;
      private bool isUxthemeAvailable;

      private Control transparentParent;
      private System.ComponentModel.IContainer components;

      #endregion
      #region constructor

      /// <summary>
      /// Creates a new instance of this class.
      /// </summary>
      public RoSyControl()
      {
        // Registered before InitializeComponent so this handler runs after OnMouseWheel has
        // cleared the scroll flags, putting them back once the wheel event has been dispatched.
        MouseWheel += RestoreSavedScroll;
        InitializeComponent();
        // Must follow InitializeComponent so the recorded scroll bar visibility reflects
        // AutoScroll having been switched on.
        InitScrollbarWorkaround();
        DoubleBuffered = true;
      }

      #endregion
      #region properties

      /// <summary>
      /// BeginUpdate method info.
      /// </summary>
      protected static MethodInfo BeginUpdateMethod
      {
        get
        {
          if (beginUpdateMethod == null)
          {
            // Looked up by reflection because Control keeps this member non-public; if the lookup
            // yields null, BeginUpdate does nothing.
            beginUpdateMethod = typeof(Control).GetMethod("BeginUpdateInternal",
              BindingFlags.Instance | BindingFlags.NonPublic);
          }
          return beginUpdateMethod;
        }
      }

      /// <summary>
      /// EndUpdate method info.
      /// </summary>
      protected static MethodInfo EndUpdateMethod
      {
        get
        {
          if (endUpdateMethod == null)
          {
            // Explicit empty parameter list selects the overload without arguments, since Invoke
            // is called with no arguments.
            endUpdateMethod = typeof(Control).GetMethod("EndUpdateInternal",
              BindingFlags.Instance | BindingFlags.NonPublic,
              null, Type.EmptyTypes, null);
          }
          return endUpdateMethod;
        }
      }

      /// <summary>
      /// Gets/sets RoSyEditor instance.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obfuscation(Feature = "renaming")]
      public RoSyEditor RoSyEditor
      {
        get 
        {
          // Created lazily so the overridable factory runs on first access rather than in the
          // constructor.
          if (roSyEditor == null)
            roSyEditor = CreateRoSyEditor();
          return roSyEditor;
        }
        set { roSyEditor = value; }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obfuscation(Feature = "renaming")]
      public Core.Editor.Palette.IPalette Palette
      {
        get { return RoSyEditor.EditDomain.Palette; }
        set { RoSyEditor.EditDomain.Palette = value; }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IEditPartViewer EditPartViewer
      {
        // Goes through RoSyEditor, so the editor is created on first access.
        get { return RoSyEditor.GraphicalViewer; }
      }

      #endregion
      #region events

      /// <summary>
      /// Occurs when an editor is created.
      /// </summary>
      [Obfuscation(Feature = "renaming")]
      public event Action<IEditor> EditorCreated
      {
        add { Events.AddHandler(EventEditorCreated, value); }
        remove { Events.RemoveHandler(EventEditorCreated, value); }
      }

      #endregion
      #region methods

      /// <summary>
      /// Creates RoSyEditor instance.
      /// </summary>
      /// <returns>A newly created RoSyEditor instance.</returns>
      protected virtual RoSyEditor CreateRoSyEditor()
      {
        RoSyEditor roSyEditor = TypeLoader.CreateInstance<RoSyEditor>(
          Settings.Default.RoSyEditorClassName);
        // Falls back to the base editor type when the configured class name yields no instance.
        return roSyEditor ?? new RoSyEditor();
      }
      
      /// <summary>
      /// Invokes EditorCreated events.
      /// </summary>
      protected virtual void OnEditorCreated()
      {
        UpdateTitle();

        Action<IEditor> eventDelegate =
          (Action<IEditor>) Events[EventEditorCreated];
        if (eventDelegate != null)
          eventDelegate.Invoke(this);
      }

      /// <summary>
      /// Handles initialization in the fully windowed case.
      /// </summary>
      /// <param name="e">Arguments.</param>
      protected override void OnHandleCreated(EventArgs e)
      {
        base.OnHandleCreated(e);

        // The designer gets no real editor, but EditorCreated is still raised so the title is set
        // in both cases.
        if (!DesignMode)
          RoSyEditor.CreateEditor(this);

        OnEditorCreated();
      }

      /// <summary>
      /// Returns the implementor of the specified service, if available.
      /// </summary>
      /// <param name="serviceType">The type of service to retrieve</param>
      /// <returns>
      /// An <see cref="object"/> representing the implementor of the service, 
      /// or a null reference (Nothing in Visual Basic) if the service
      /// is not available.
      /// </returns>
      public object GetService(Type serviceType)
      {
        object control = base.GetService(serviceType);
        if (control != null)
          return control;

        // Control-level services take precedence; only unresolved types are delegated to the
        // editor.
        return RoSyEditor.GetService(serviceType);
      }

      /// <summary>
      /// Sets the editor input to edit.
      /// </summary>
      /// <param name="editorInput">The editor input to edit.</param>
      [Obfuscation(Feature = "renaming")]
      public void SetEditorInput(string editorInput)
      {
        RoSyEditor.EditorInput = editorInput;
        UpdateTitle();
      }

      /// <summary>
      /// Determines whether the specified key must be pre-processed.
      /// Overridden to pass arrow keys to control.
      /// </summary>
      /// <param name="keyData">The key data.</param>
      /// <returns>
      /// 	<c>true</c> if the specified key must be pre-processed; otherwise, <c>false</c>.
      /// </returns>
      protected override bool IsInputKey(Keys keyData)
      {
        // Modifier bits are masked off so Shift or Ctrl plus an arrow key is also delivered to the
        // control.
        Keys keyCode = (keyData & Keys.KeyCode);

        switch (keyCode)
        {
          case Keys.Left:
          case Keys.Right:
          case Keys.Up:
          case Keys.Down:
            return true;

          default:
            break;
        }

        return base.IsInputKey(keyData);
      }

      #endregion
      #region mouse wheel (dis)engagement routines

      /// <summary>
      /// Overridden to disable mouse wheel scrolling if configured.
      /// </summary>
      /// <param name="e">The event arguments, which contain the mouse wheel movement.</param>
      protected override void OnMouseWheel(MouseEventArgs e)
      {
        // Turning off VScroll and HScroll before the base handler runs keeps the wheel from
        // scrolling; RestoreSavedScroll brings the saved values back afterwards.
        if (Settings.Default.DisableMouseWheelScroll)
        {
          savedVScroll = VScroll;
          savedHScroll = HScroll;

          mouseWheelHack = true;
          VScroll = false;
          HScroll = false;
        }

        base.OnMouseWheel(e);
      }

      private void RestoreSavedScroll(object sender, MouseEventArgs e)
      {
        // The flag makes sure a restore happens only after OnMouseWheel actually saved state.
        if (mouseWheelHack)
        {
          VScroll = savedVScroll;
          HScroll = savedHScroll;

          mouseWheelHack = false;
        }
      }

      #endregion
      #region updating routines

      /// <summary>
      /// Suspends layout logic. Calls to BeginUpdate/EndUpdate can be nested.
      /// Note that BeginUpdate/EndUpdate track nesting depth because of internal Control usage
      /// that is not part of our control flow.
      /// </summary>
      public void BeginUpdate()
      {
        if (BeginUpdateMethod != null)
          BeginUpdateMethod.Invoke(this, null);
      }

      /// <summary>
      /// Resumes usual layout logic.
      /// </summary>
      public bool EndUpdate()
      {
        // Returns false when the internal method cannot be found.
        return EndUpdateMethod != null && (bool) EndUpdateMethod.Invoke(this, null);
      }

      #endregion
      #region title

      /// <summary>
      /// Update title according to the editor input.
      /// </summary>
      public void UpdateTitle()
      {
        string title;
        // Null and empty input both produce the "no file" title; otherwise only the file name, not
        // the full path, is shown.
        if (String.IsNullOrEmpty(RoSyEditor.EditorInput))
        {
          title = String.Format(EditorResources.RoSyControl_Title_Empty,
            ProductName);
        }
        else
        {
          string fileName = System.IO.Path.GetFileName(RoSyEditor.EditorInput);
          title = String.Format(EditorResources.RoSyControl_Title_EditorInput,
            ProductName, fileName);
        }
        Text = title;
      }

      #endregion
      #region dispose

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        if (disposing && (components != null)) 
          components.Dispose();

        // The field is checked instead of the property so that disposing never creates an editor
        // just to dispose it.
        if (disposing && roSyEditor != null)
          roSyEditor.Dispose();

        base.Dispose(disposing);
      }

      #endregion
      #region Fix for full drag

      /// <summary>
      /// Applies the Auto Scroll value.
      /// </summary>
      protected virtual void UpdateFullDrag()
      {
        if (Fenvero.RoSyVision.WinForms.Editor.Settings.Default.IgnoreDragFullWindows)
        {
          // Sets a private ScrollableControl state flag by numeric value; it only takes effect
          // when the setting is enabled.
          SetScrollState(0x0010 /* AutoScrollMinSize */, true);
        }
      }

      /// <summary>
      /// This method is used to message the autoscroll property 
      /// has changed so it can fix its size for full drag scrolling
      /// </summary> 
      /// <param name="m"></param>
      protected override void WndProc(ref Message m)
      {
        base.WndProc(ref m);
        // The full-drag state is reapplied whenever system settings change.
        if (m.Msg == 0x1a /* SETTINGCHANGE */)
        {
          UpdateFullDrag();
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the container will allow the user to scroll to any controls placed outside of its visible boundaries.
      /// </summary>
      public override bool AutoScroll
      {
        get { return base.AutoScroll; }
        set
        {
          base.AutoScroll = value;
          UpdateFullDrag();
        }
      }

      #endregion
      #region Scrollbar paint workaround for transparent controls

      /// <summary>
      /// Workaround method for WM_ERASEBKGND clipping bug in scrollable compositing Winodws Forms.
      /// Retrieves configured scroll bar size and sets up UxTheme environment of applicable.
      /// </summary>
      protected void InitScrollbarWorkaround()
      {
        verticalScrollVisible = VerticalScroll.Visible;
        horizontalScrollVisible = HorizontalScroll.Visible;

        // check if UxTheme is available
        try
        {
          // Used only as a probe: a missing uxtheme.dll raises DllNotFoundException, which marks
          // theming as unavailable.
          Uxtheme.IsThemeActive();
          isUxthemeAvailable = true;
        }
        catch (DllNotFoundException)
        {
          isUxthemeAvailable = false;
        }
      }

      /// <summary>
      /// Workaround method for WM_ERASEBKGND clipping bug in scrollable compositing Winodws Forms.
      /// Applies UxTheme cripping when scroll bars (dis)appear
      /// </summary>
      /// <param name="e">ignored</param>
      protected override void OnSizeChanged(System.EventArgs e)
      {
        base.OnSizeChanged(e);

        // only proceed if UxTheme is available
        if (!isUxthemeAvailable)
          return;

        bool vscrollChanged = VerticalScroll.Visible != verticalScrollVisible;
        bool hscrollChanged = HorizontalScroll.Visible != horizontalScrollVisible;

        // skip if no scroll bars changed
        if (!vscrollChanged && !hscrollChanged)
          return;

        verticalScrollVisible = VerticalScroll.Visible;
        horizontalScrollVisible = HorizontalScroll.Visible;

        // we have to reset the theme when scrollbars change to get 
        // the scroll code to run 
        if ((vscrollChanged && !verticalScrollVisible)
            || (hscrollChanged && !horizontalScrollVisible))
        {

          if (Uxtheme.IsThemeActive())
          {
            // Null arguments clear the window's theme assignment and make it repaint using the
            // scroll bar code.
            Uxtheme.SetWindowTheme(Handle, null, null);
          }
        }
      }

      internal static class Uxtheme
      {
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern bool IsThemeActive(); //Really property but used only to test if Uxtheme is available.

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
      }

      #endregion
      #region Fix for transparent foreground controls

      /// <summary>
      /// Gets or sets a parent control, whose appearance is interpreted to be the backdrop for the current control.
      /// Causes the control to render itself transparently.
      /// </summary>
      public Control TransparentParent
      {
        get { return transparentParent; }
        set { transparentParent = value; }
      }

      // convenient property for checking whether a color is translucent or not.
      // We RecreateHandle when this property changes (alpha or perhaps BackColor.IsEmpty)
      private bool RenderColorTransparent(Color c)
      {
        // Only a BackColor with alpha below 255 triggers painting of the parent backdrop, and only
        // when the style allows it.
        return GetStyle(ControlStyles.SupportsTransparentBackColor) && c.A < 255;
      }

      /// <summary>
      /// Paints the background of the control.
      /// </summary>
      /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains information about the control to paint.</param>
      protected override void OnPaintBackground(PaintEventArgs e)
      {
        if (TransparentParent != null)
        {
          PaintBackground(e, e.ClipRectangle, BackColor, Point.Empty);
        }
        base.OnPaintBackground(e);
      }

      /// <summary>
      /// Moves the control to the specified location.
      /// Offsets position in transparent mode.
      /// </summary>
      /// <param name="e">Arguments.</param>
      protected override void OnMove(EventArgs e)
      {
        // In transparent mode the control is repainted on every move so the backdrop is painted
        // from the new offset.
        if (TransparentParent != null)
          Invalidate();
        base.OnMove(e);
      }

      /// <summary>
      /// Sets the transparent extended window style in transparent mode.
      /// </summary>
      protected override CreateParams CreateParams
      {
        get
        {
          CreateParams cp = base.CreateParams;
          if (TransparentParent != null)
            cp.ExStyle |= 0x20 /* WS_EX_TRANSPARENT */;
          return cp;
        }
      }

      internal void PaintBackground(PaintEventArgs e, Rectangle rectangle, Color backColor, Point scrollOffset)
      {
        if (RenderColorTransparent(backColor))
            PaintTransparentBackground(e, rectangle);
      }

      internal void PaintTransparentBackground(PaintEventArgs e, Rectangle rectangle)
      {
        PaintTransparentBackground(e, rectangle, null);
      }

      internal void PaintTransparentBackground(PaintEventArgs e, Rectangle rectangle, Region transparentRegion)
      {
        Graphics graphics = e.Graphics;
        Control parent = TransparentParent;
        if (parent != null)
        {
          // The parent's area expressed in this control's coordinates; with Left=10 and Top=5 it
          // begins at (-10,-5).
          Rectangle rect = new Rectangle(-Left, -Top, parent.Width, parent.Height);

          // The clip rectangle moved into parent coordinates, e.g. (0,0) becomes (10,5) for the
          // same offsets.
          Rectangle paintRect = new Rectangle(
            rectangle.Left + Left, rectangle.Top + Top,
            rectangle.Width, rectangle.Height
            );

          // The graphics is shifted so that the parent paints its own coordinates right under this
          // control. This translation is reverted afterwards.
          graphics.TranslateTransform(-Left, -Top);
          using (PaintEventArgs pea = new PaintEventArgs(graphics, paintRect))
          {
            if (transparentRegion != null)
            {
              // Adjust the clipping so it is set correctly for the parent.
              //
              pea.Graphics.Clip = transparentRegion;
              pea.Graphics.TranslateClip(-rect.X, -rect.Y);
            }
            try
            {
              InvokePaintBackground(parent, pea);
              InvokePaint(parent, pea);
            }
            finally
            {
              // Shifts the clip back by the same offset so that later painting on this control is
              // not left offset.
              if (transparentRegion != null)
              {
                // Restore the clipping so it is set correctly for the panel itself.
                //
                pea.Graphics.TranslateClip(rect.X, rect.Y);
              }
              graphics.TranslateTransform(Left, Top);
            }
          }
        }
      }

      #endregion
      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
        this.SuspendLayout();
        this.AutoScroll = true;
        this.Name = "RoSyControl";
        this.ResumeLayout(false);

      }

      #endregion
    }
}
