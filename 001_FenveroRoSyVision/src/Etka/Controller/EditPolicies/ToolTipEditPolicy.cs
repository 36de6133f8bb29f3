/*
 * Shows the host figure's tooltip text as a Windows Forms tooltip on the viewer's control while a
 * "selection" request gives target feedback, and removes it when that feedback is erased. Two
 * flags pair the calls: repeated show calls do nothing until an erase, and erase clears the
 * tooltip only if one was actually set.
 */
using System;

using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
    //==========================================================================
    public class ToolTipEditPolicy : GraphicalEditPolicy
    {
        //----------------------------------------------------------------------
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private System.Windows.Forms.ToolTip toolTip = null;
        /// <summary>
        /// True only after text was actually set, so erase knows whether there is a tooltip to take
        /// down.
        /// </summary>
        private bool isTooltipShown = false;
        /// <summary>
        /// Set by each show of selection feedback, even when there was no text, and reset by each
        /// erase.
        /// </summary>
        private bool isFeedbackShown = false;
        
        //----------------------------------------------------------------------
        private System.Windows.Forms.ToolTip ToolTip
        {
            get
            {
                // The tooltip component is created on first use and reused after that.
                if (null == toolTip)
                {
                    toolTip = new System.Windows.Forms.ToolTip();
                }
                return toolTip;
            }
        }

        //----------------------------------------------------------------------
        protected virtual String getToolTipText()
        {
            return HostFigure.ToolTip;
        }

        //----------------------------------------------------------------------
        public override void ShowTargetFeedback(IRequest request)
        {
            //---
            if (!"selection".Equals(request.Type))
            {
                return;
            }

            //---
            if (isFeedbackShown)
            {
                return;
            }

            //---
            String toolTipText = getToolTipText();
            // With null text nothing is shown, but the feedback still counts as shown, so no retry
            // happens before the next erase.
            if (null != toolTipText)
            {
                ShowToolTip(toolTipText);
                isTooltipShown = true;
            }
            isFeedbackShown = true;
        }

        //----------------------------------------------------------------------
        public override void EraseTargetFeedback(IRequest request)
        {
            //---
            if (!"selection".Equals(request.Type))
            {
                return;
            }

            //---
            if (isTooltipShown)
            {
                // Passing null text for the viewer control removes the tooltip set earlier.
                ShowToolTip(null);
                isTooltipShown = false;
            }
            isFeedbackShown = false;
        }

        //----------------------------------------------------------------------
        private void ShowToolTip(String toolTip)
        {
            ToolTip.SetToolTip(Host.Viewer.Control, toolTip);
        }
    }
}
