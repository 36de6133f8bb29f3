/*
 * Drives the hover and selection look of an area figure. A "selection" target-feedback request,
 * possibly wrapped in an InformDependentRequest, tints the host with the hover color and forces it
 * visible. Selecting first removes any hover tint, then applies the selection color. Hiding the
 * selection or erasing feedback restores the saved visibility. Color-change requests arrive
 * through the same ShowTargetFeedback entry point and only update the stored colors. The hover and
 * selection paths share originalVisibility, so hover must be erased before a selection is shown.
 */
using System;

using Fenvero.Util;
using Fenvero.Util.Collections;
using Fenvero.Util.Logging;

using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;

using System.Drawing;

using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Vellelix.Model.Core;
namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
    public class AreaSelectionEditPolicy : ColorChangeSelectionEditPolicy
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Visibility of the host figure before feedback forced it visible; each EnableFeedback
        /// overwrites it, so it must be paired with DisableFeedback before being called again.
        /// </summary>
        private bool originalVisibility;
        /// <summary>
        /// True while the hover tint is applied; it keeps the tint from being applied or reverted
        /// twice.
        /// </summary>
        private bool isFeedbackShown;
        /// <summary>
        /// Stays null until HoverColor is set; ShowTargetFeedback then falls back to the configured
        /// hover color.
        /// </summary>
        private Color? hoverColor;


        /// <summary>
        /// Starts with the configured selection color as the selection background.
        /// </summary>
        public AreaSelectionEditPolicy() : base(null, EtkaSettings.Default.Selection_Color)
       {
       }

        public Color? SelectionColor
        {
            get { return SelectionBackgroundColor; }
            set {
                // Null restores the configured default instead of clearing the color.
                if (value == null)
                {
                    SelectionBackgroundColor = EtkaSettings.Default.Selection_Color;
                }
                else
                {
                    SelectionBackgroundColor = value;
                }
            }
        }

        public Color? HoverColor
        {
            get { return hoverColor; }
            set {
                // Null restores the configured hover color, so once set this field is never null.
                if (value == null)
                {
                    hoverColor = EtkaSettings.Default.Hover_Color;
                }
                else
                {
                    hoverColor = value;
                }
            }
        }

        protected void EnableFeedback()
        {
            originalVisibility = HostFigure.IsVisible;
            HostFigure.IsVisible = true;
        }

        protected void DisableFeedback()
        {
            HostFigure.IsVisible = originalVisibility;
        }

        protected override void ShowSelection()
        {
            if (IsSelectionShown)
            {
                return;
            }
            // Hover is reverted first so the saved visibility is restored; EnableFeedback below
            // then records the real original visibility rather than the forced true.
            DoEraseTargetFeedback();
            base.ShowSelection();
            EnableFeedback();
        }

        protected override void HideSelection()
        {
            if (!IsSelectionShown)
            {
                return;
            }

            // Visibility is restored before the base removes the selection color.
            DisableFeedback();
            base.HideSelection();
        }

        public override IEditPart GetTargetEditPart(IRequest request)
        {
            // Selection requests always target this host, whatever the base would pick.
            if ("selection".Equals(request.Type))
            {
                return Host;
            }

            return base.GetTargetEditPart(request);
        }

        public override void ShowTargetFeedback(IRequest request)
        {
            InformDependentRequest infRequest = request as InformDependentRequest;
            if (infRequest != null)
            {
                // A dependent-notification wrapper is unwrapped, so it is handled like the request
                // it carries.
                request = infRequest.OriginalRequest;
            }
            if ("set selection color".Equals(request.Type))
            {
                SetSelectionColorRequest color_request = request as SetSelectionColorRequest;
                if (color_request != null)
                {
                    // This only stores the color, and a null color resets it to the default
                    // through the property setter.
                    SelectionColor = color_request.Color;
                    return;
                }
            }
            if ("set hover color".Equals(request.Type))
            {
                SetHoverColorRequest color_request = request as SetHoverColorRequest;
                if (color_request != null)
                {
                    HoverColor = color_request.Color;
                    return;
                }
            }
            if (!"selection".Equals(request.Type))
            {
                return;
            }
            // No hover tint while one is already shown or while the part is selected, so the
            // selection color is not overwritten.
            if (isFeedbackShown || SelectionState != EditPartSelectionState.None)
            {
                return;
            }
            // Example: if HoverColor was never set, the field is null and the settings hover color
            // is used.
            ChangeColor(null, HoverColor == null ? EtkaSettings.Default.Hover_Color : HoverColor);
            EnableFeedback();
            isFeedbackShown = true;
        }

        public override void EraseTargetFeedback(IRequest request)
        {
            InformDependentRequest infRequest = request as InformDependentRequest;
            if (infRequest != null)
            {
                request = infRequest.OriginalRequest;
            }
            if (!"selection".Equals(request.Type))
            {
                return;
            }
            DoEraseTargetFeedback();
        }

        protected void DoEraseTargetFeedback()
        {
            // Does nothing unless the hover tint is applied, so repeated erases never revert the
            // color twice.
            if (!isFeedbackShown)
            {
                return;
            }
            DisableFeedback();
            RevertColor();
            isFeedbackShown = false;
        }
    }
}
