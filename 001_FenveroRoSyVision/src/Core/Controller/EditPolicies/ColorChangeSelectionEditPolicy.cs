namespace Fenvero.RoSyVision.Core.Controller.EditPolicies {
    using System.Drawing;

    /// <summary>
    ///   A <see cref="SelectionEditPolicy"/> that changes the selection indication by
    ///   changing the color of the target.
    /// </summary>
    /// <remarks>
    ///   <para>This policy will only modify the colors of a figure.</para>
    /// </remarks>
    public class ColorChangeSelectionEditPolicy : SelectionEditPolicy {

        /// <summary>
        /// Null means that channel is left untouched when the selection is shown.
        /// </summary>
        private Color? selectionBackgroundColor;
        private Color? selectionForegroundColor;

        /// <summary>
        /// Saved while a selection colour is applied (the flags tell which, as an original may be
        /// null); RevertColor writes these back and clears them.
        /// </summary>
        private Color? originalBackgroundColor;
        private Color? originalForegroundColor;
        private bool isBackgroundChanged;
        private bool isForegroundChanged;

        /// <summary>
        /// Guards ShowSelection and HideSelection so repeated calls neither re-save the selection
        /// colour as the original nor revert twice.
        /// </summary>
        private bool isSelectionShown;


        /// <summary>
        ///   Default constructor. The fore and back colors must be set.
        /// </summary>
        public ColorChangeSelectionEditPolicy()
            : base() {
        }

        /// <summary>
        ///   Constructs the edit policy, setting both the foreground and
        ///   background properties to the supplied value.
        /// </summary>
        /// <param name="selectionColor"></param>
        public ColorChangeSelectionEditPolicy(Color selectionColor)
            : this(selectionColor, selectionColor) {
        }

        /// <summary>
        ///   Constructs the edit policy, setting the foreground and background colors.
        /// </summary>
        /// <param name="selectionForegroundColor"></param>
        /// <param name="selectionBackgroundColor"></param>
        public ColorChangeSelectionEditPolicy(Color? selectionForegroundColor,
                                              Color? selectionBackgroundColor) {
            // Set before any selection is shown, so these setters only store the values and never
            // touch the figure.
            SelectionForegroundColor = selectionForegroundColor;
            SelectionBackgroundColor = selectionBackgroundColor;
        }


        /// <summary>
        ///   The background selection property.
        /// </summary>
        public Color? SelectionBackgroundColor {
            get {
                return selectionBackgroundColor;
            }
            set {
                selectionBackgroundColor = value;
                // While shown, the new colour is applied at once; assigning null leaves the
                // figure's current colour as it is.
                if (isSelectionShown) {
                    ChangeColor(null, selectionBackgroundColor);
                }
            }
        }

        /// <summary>
        ///   The foreground selection property.
        /// </summary>
        public Color? SelectionForegroundColor {
            get {
                return selectionForegroundColor;
            }
            set {
                selectionForegroundColor = value;
                if (isSelectionShown) {
                    ChangeColor(selectionForegroundColor, null);
                }
            }
        }


        /// <summary>
        ///   Indicates whether the selection color has changed the original color.
        /// </summary>
        /// <value>True if the color has been changed</value>
        protected virtual bool IsColorChanged {
            get {
                // Reads false once RevertColor has run.
                return isForegroundChanged || isBackgroundChanged;
            }
        }

        /// <summary>
        ///   Indicates whether the current edit part has been selected.
        /// </summary>
        /// <value>True if the part is selected</value>
        protected bool IsSelectionShown {
            get {
                return isSelectionShown;
            }
        }


        /// <summary>
        ///   Changes the color of the <see cref="SelectionEditPolicy.HostFigure">host figure</see>.
        /// </summary>
        /// <remarks>
        ///   <para>The original color will be restored when
        ///   <see cref="RevertColor"/> is called.</para>
        /// </remarks>
        /// <param name="foregroundColor">the new foreground color; <see langword="null"/> to
        ///   leave it as is</param>
        /// <param name="backgroundColor">the new background color; <see langword="null"/> to
        ///   leave it as is</param>
        protected virtual void ChangeColor(Color? foregroundColor,
                                           Color? backgroundColor) {

            // Only a non-null colour changes a channel, and only its first change saves the
            // original, so calling this twice while shown keeps the real original.
            if (foregroundColor != null) {
                if (!isForegroundChanged) {
                    originalForegroundColor = HostFigure.ForegroundColor;
                    isForegroundChanged = true;
                }
                HostFigure.ForegroundColor = foregroundColor;
            }

            if (backgroundColor != null) {
                if (!isBackgroundChanged) {
                    originalBackgroundColor = HostFigure.BackgroundColor;
                    isBackgroundChanged = true;
                }
                HostFigure.BackgroundColor = backgroundColor;
            }
        }

        /// <summary>
        ///   Restores the original color (before a <see cref="ShowSelection">show</see>
        ///   was called).
        /// </summary>
        protected virtual void RevertColor() {
            // Only the channels that were changed are restored, so a channel given a null
            // selection colour keeps whatever it was set to meanwhile.
            if (isForegroundChanged) {
                HostFigure.ForegroundColor = originalForegroundColor;
                originalForegroundColor = null;
                isForegroundChanged = false;
            }

            if (isBackgroundChanged) {
                HostFigure.BackgroundColor = originalBackgroundColor;
                originalBackgroundColor = null;
                isBackgroundChanged = false;
            }
        }


        /// <summary>
        ///   Changes the color of the <see cref="SelectionEditPolicy.HostFigure">host figure</see>
        ///   to <see cref="SelectionForegroundColor"/> and <see cref="SelectionBackgroundColor"/>.
        /// </summary>
        protected override void ShowSelection() {
            if (isSelectionShown) {
                return;
            }

            // The flag is set only after the colours change; the property setters test it and must
            // not reapply colours during this call.
            ChangeColor(SelectionForegroundColor, SelectionBackgroundColor);
            isSelectionShown = true;
        }

        /// <summary>
        ///   Restores the original color of the <see cref="SelectionEditPolicy.HostFigure">
        ///   host figure</see>.
        /// </summary>
        protected override void HideSelection() {
            // Without this guard a second hide would revert with cleared originals, which does
            // nothing but would still reset the flag.
            if (!isSelectionShown) {
                return;
            }

            RevertColor();
            isSelectionShown = false;
        }
    }
}
