/*
 * Collects invalid figures and dirty rectangles, possibly from other threads, under one lock and
 * schedules a single PerformUpdate on the control's thread through BeginInvoke. An update
 * validates queued figures in arrival order. It then maps each dirty rectangle up through its
 * parents into one damage rectangle and invalidates that part of the control. The resulting
 * WinForms paint calls Paint, which validates again and paints the root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Fenvero.Util;
using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Core.View.Geometry;

namespace Fenvero.RoSyVision.Core.View.WinForms
{
    /// <summary>Provides the update manager deferring the repaint processing until
    /// the WinForms PaintEvents stack has been received with the App.</summary>
    internal class DeferredUpdateManager : UpdateManager
    {

        /// <inheritdoc />

        public override IFigure Root {
            set { root = value; }
        }

        /// <inheritdoc />

        public override Control Control {
            get { return control; }
            set {
                control = value;
                // Schedules pending work for the new control. Nothing is queued until its handle
                // exists.
                QueueWork();
            }
        }

        /// <summary>
        /// Guards dirtyRegions, invalidFigures and the queue flag against concurrent callers.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>Updates the regions of the DeferredUpdateManager that need to be damaged and then scheduled for repaint.</summary>
        /// <param name="figure">The figure that is requested for validation (invalidated)</param>
        /// <param name="rect">The region inside the figure that is to be invalidated/repainted.</param>
        public override void AddDirtyRegion(IFigure figure, RectangleF rect) {
            // Zero-width or zero-height rectangles and figures not showing are ignored.
            if (rect.Width == 0 || rect.Height == 0 || !figure.IsShowing) {
                return;
            }
            lock (syncRoot) {

                RectangleF old;
                // Rectangles for the same figure merge into their union: (0,0,10,10) and
                // (20,0,10,10) become (0,0,30,10).
                if (dirtyRegions.TryGetValue(figure, out old)) {
                    RectangleF add = RectangleF.Union(old, rect);
                    dirtyRegions[figure] = add;
                } else {
                    dirtyRegions.Add(figure, rect);
                }
                QueueWork();
            }
        }

        /// <inheritdoc />
        public override void AddInvalidFigure(IFigure figure) {
            lock (syncRoot) {
                // Each figure is queued at most once until it is validated.
                if (invalidFigures.Contains(figure)) {
                    return;
                }
                QueueWork();
                invalidFigures.Add(figure);
            }
        }

        /// <inheritdoc />
        internal override void Paint(Graphics graphics) {
            // A paint that arrives during validation is not drawn. Its clip bounds are recorded as
            // dirty on the root so a later update repaints them.
            if (!validating) {
                Stopwatch stopwatch = null;
                if (log.IsTraceEnabled) {
                    stopwatch = Stopwatch.StartNew();
                }
                log.Debug("Paint Event: " + graphics.ClipBounds);
                PerformValidation();
                root.Paint(graphics);
                if (stopwatch != null) {
                    log.Trace("Painted in " + stopwatch.ElapsedMilliseconds + " ms");
                }
            } else {
                AddDirtyRegion(root, RectangleHelper.ToSurroundingRectangle(graphics.ClipBounds));
            }
        }

        /// <inheritdoc />
        public override void PerformUpdate() {
            log.Enter();
            lock (syncRoot) {
                // The updating flag turns away reentrant calls while an update is in progress.
                if (IsDisposed || updating) {
                    return;
                }
                // A call from another thread is re-posted to the control's thread and returns.
                if (control.InvokeRequired) {
                    SendUpdateRequest();
                    return;
                }
                try {
                    updating = true;
                    PerformValidation();
                    // The flag is cleared only after validation, so regions dirtied during
                    // validation queue no extra request. RepairDamage just below handles them.
                    updateQueued = false;
                    RepairDamage();
                } finally {
                    updating = false;
                }
            }
        }

        /// <inheritdoc />
        public override void PerformValidation() {
            if (invalidFigures.Count == 0 || validating) {
                return;
            }
            try {
                validating = true;
                OnValidating();
                // The loop rechecks emptiness, so figures invalidated while others validate are
                // handled in the same pass. Validate runs outside the lock.
                while (!invalidFigures.IsEmpty()) {
                    // Remove one figure at a time and preserve the list order,
                    // such that figures which were invalidated before are
                    // laid out first (this is generally what is expected to happen).
                    // Other threads add under the lock, so the figure is taken under it too.
                    IFigure figure;
                    lock (syncRoot) {
                        figure = invalidFigures[0];
                        invalidFigures.RemoveAt(0);
                    }
                    figure.Validate();
                }
            } finally {
                validating = false;
            }
        }

        /// <inheritdoc />
        public override void PerformUpdate(RectangleF exposed) {
            lock (syncRoot) {
                // The exposed area is marked dirty on the root before the normal update runs.
                AddDirtyRegion(root, exposed);
                PerformUpdate();
            }
        }

        public void QueueWork() {
            // At most one BeginInvoke is pending. The flag is set only when the request was
            // actually sent.
            if (!updateQueued) {
                updateQueued = SendUpdateRequest();
            }
        }

        protected bool SendUpdateRequest() {
            // Without a handle nothing is sent and false keeps the flag clear, so a later call
            // retries.
            if (control == null || !control.IsHandleCreated) {
                return false;
            }
            control.BeginInvoke(new MethodInvoker(PerformUpdate));
            return true;
        }

        protected void RepairDamage() {
            foreach (var dirty in dirtyRegions) {
                IFigure source = dirty.Key;
                IFigure curr = source.Parent;
                RectangleF r = dirty.Value;
                // Each rectangle is clipped to its figure, then repeatedly translated into the
                // parent's coordinates and clipped to the parent's bounds, until the root is
                // reached or nothing is left.
                r.Intersect(source.Bounds);
                while (curr != null && !r.IsEmpty) {
                    r = curr.TranslateToParent(r);
                    r.Intersect(curr.Bounds);
                    curr = curr.Parent;
                }
                if (damage.IsEmpty) {
                    damage = r;
                } else {
                    damage = RectangleF.Union(damage, r);
                }
            }
            if (dirtyRegions.Count > 0) {
                // Listeners get a snapshot, and regions added during notification wait for the
                // next pass.
                IDictionary<IFigure, RectangleF> copy = new Dictionary<IFigure, RectangleF>(dirtyRegions);
                dirtyRegions.Clear();
                OnPainting(damage, copy);
            }
            if (!damage.IsEmpty) {
                // Converted to a whole-pixel Rectangle for Invalidate, and posted if the caller is
                // off the control's thread.
                Rectangle damageRectangle = RectangleHelper.ToSurroundingRectangle(damage);
                if (control.InvokeRequired) {
                    control.BeginInvoke(new MethodInvoker(() => control.Invalidate(damageRectangle)));
                } else {
                    control.Invalidate(damageRectangle);
                }
            }
            // Damage starts empty on the next pass.
            damage = RectangleF.Empty;
        }

        private IDictionary<IFigure, RectangleF> dirtyRegions = new Dictionary<IFigure, RectangleF>();

        private IList<IFigure> invalidFigures = new List<IFigure>();

        private RectangleF damage;

        private IFigure root;

        private Control control;

        private bool updateQueued;

        private bool updating;

        private bool validating;

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
