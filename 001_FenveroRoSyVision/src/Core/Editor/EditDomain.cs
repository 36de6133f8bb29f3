using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Editor.Palette;
using Fenvero.RoSyVision.Core.Editor.Tools;

namespace Fenvero.RoSyVision.Core.Editor {
	/// <summary>
	/// A edit domain. It encapsulates tools, mode, etc.
	/// </summary>
	public class EditDomain{
		/// <summary>
		/// Created lazily by the DefaultTool getter, so a domain without a palette always has a
		/// panning zoom tool to fall back to.
		/// </summary>
		ITool defaultTool;
		ITool activeTool;
		IPalette palette;
		/// <summary>
		/// Get/sets the active tool of this domain.
		/// </summary>
		public virtual ITool ActiveTool {
			get { return activeTool; }
			// Deactivate always runs on the outgoing tool before the new one is stored, so two
			// tools are never active together. Assigning the current tool again deactivates and
			// reactivates it.
			set {
				if (activeTool != null) {
					activeTool.Deactivate();
				}

				activeTool = value;

				if (activeTool != null) {
					// The domain is handed to the tool before Activate, so the tool can reach its
					// domain while activating.
					activeTool.EditDomain = this;
					activeTool.Activate();
				}
			}
		}

		/// <summary>
		/// Get/sets the default tool of this domain. If the tool
		/// being set is also currently the active tool, then
		/// <see cref="LoadDefaultTool"/> will be called to replace it.
		/// </summary>
		public virtual ITool DefaultTool {
			get {
				if (defaultTool == null) {
					defaultTool = new PanningZoomTool();
				}
				return defaultTool;
			}
			set {
				// Compared against the field, not the getter, so a lazily created default that was
				// never built is not created here.
				if (ActiveTool == defaultTool) {
					ActiveTool = null;
				}
				defaultTool = value;
				// Only reloads when the old default was active or nothing was active; a palette
				// tool that is active stays active.
				if (ActiveTool == null) {
					LoadDefaultTool();
				}
			}
		}

		/// <summary>
		/// The active palette. This palette can also be the active tool.
		/// </summary>
		public IPalette Palette {
			get { return palette; }
			set {
				// Guards against subscribing the handler twice to the same palette.
				if (palette == value) {
					return;
				}
				if (palette != null) {
					palette.ActiveToolChanged -= OnPaletteToolChanged;
				}
				palette = value;
				if (palette != null) {
					palette.ActiveToolChanged += OnPaletteToolChanged;
				}
				// Reloading after a palette swap drops whatever tool the previous palette had
				// selected.
				LoadDefaultTool();
			}
		}
		/// <summary>
		/// Creates a new EditDomain.
		/// </summary>
		public EditDomain() {
			LoadDefaultTool();
		}

		/// <summary>
		/// Gets the Default tool from the palette and activates it. If there is no default
		/// tool, or no palette is present, tries to set the active tool to is null.
		/// </summary>
		public void LoadDefaultTool() {
			// Clears first so the old tool is deactivated even when the palette goes on to pick
			// the new one through its event.
			ActiveTool = null;
			if (Palette != null) {
				if (Palette.DefaultEntry == null) {
					Palette.ActiveTool = null;
				} else {
					// The palette raises ActiveToolChanged, which sets ActiveTool through
					// OnPaletteToolChanged, so returning here leaves that tool in place.
					Palette.ActiveTool = Palette.DefaultEntry;
					return;
				}
			}
			// Reached with no palette, or when the palette has no default entry; nulling the
			// palette tool above may already have set the default through the event.
			ActiveTool = DefaultTool;
		}

		IList<IEditPartViewer> viewers = new List<IEditPartViewer>();

		/// <summary>
		/// Adds the given viewer to this domain.
		/// </summary>
		/// <param name="viewer"></param>
		public virtual void AddViewer(IEditPartViewer viewer) {
			// The domain is assigned even when the viewer is already listed, so adding twice is
			// harmless and adds no duplicate.
			viewer.EditDomain = this;
			if (!viewers.Contains(viewer)) {
				viewers.Add(viewer);
			}
		}

		/// <summary>
		/// Removes the given viewer from this domain.
		/// </summary>
		/// <param name="viewer"></param>
		public virtual void RemoveViewer(IEditPartViewer viewer) {
			viewers.Remove(viewer);
			viewer.EditDomain = null;
		}
		void OnPaletteToolChanged(IPalette palette, IToolEntry tool) {
			// A null entry means the palette has no selection, so the domain falls back to its own
			// default tool.
			if (tool == null) {
				ActiveTool = DefaultTool;
			} else {
				// Each selection builds a new tool from the entry; tool state is not kept between
				// selections.
				ActiveTool = tool.CreateTool();
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="e">the event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void FocusGained(EventArgs e, IEditPartViewer viewer) {
			// Read once into a local so the null check and the call use the same tool, even if the
			// call switches tools.
			ITool active = ActiveTool;
			if (active != null) {
				active.FocusGained(e, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="e">the event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void FocusLost(EventArgs e, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.FocusLost(e, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="keyEvent">the key event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void KeyDown(KeyEventArgs keyEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.KeyDown(keyEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="keyEvent">the key event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void KeyUp(KeyEventArgs keyEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.KeyUp(keyEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseDown(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseDown(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseUp(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseUp(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseDoubleClick(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseDoubleClick(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseWheel(MouseEventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseWheel(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseMove(HandledMouseEventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseMove(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseHover(EventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseHover(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void MouseDrag(MouseEventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.MouseDrag(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void ViewerEntered(EventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.ViewerEntered(mouseEvent, viewer);
			}
		}

		/// <summary>
		/// Notifies the active tool of an event.
		/// </summary>
		/// <param name="mouseEvent">the mouse event</param>
		/// <param name="viewer">the viewer that originated the event</param>
		public virtual void ViewerExited(EventArgs mouseEvent, IEditPartViewer viewer) {
			ITool active = ActiveTool;
			if (active != null) {
				active.ViewerExited(mouseEvent, viewer);
			}
		}
	}
}
