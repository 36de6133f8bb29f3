/*
 * Document-level controller that the host application drives by text. Each public text operation
 * finds the direct TextEditPart children whose text equals the argument, ignoring case. It then
 * either selects them through the viewer's selection provider or sends them typed requests such as
 * "set color", "selectable", "highlight" or "hide", as target feedback or through PerformRequest.
 * Image resampling settings are stored in the shared EtkaModel instance and pushed onto existing
 * image children, and EtkaFigureFactory reads the same values for new figures. Dependency queries
 * walk EtkaModel.GetDependentElements transitively to collect related texts, and the internal On*
 * methods report selection changes through the three text events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using Fenvero.Util;
using Fenvero.Util.Logging;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Etka.Vellelix.Core;

using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.Requests;

using Fenvero.RoSyVision.Controller;
using Fenvero.RoSyVision.Etka.Model;
using System.Drawing;

using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.RoSyVision.Etka.Editor;
using Fenvero.RoSyVision.View.Figures;
namespace Fenvero.RoSyVision.Etka.Controller
{
    [System.Reflection.Obfuscation(Feature = "renaming",
    ApplyToMembers = false)]

    public class EtkaDocumentEditPart : DocumentEditPart
    {

        private static readonly ILog  log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public EtkaSelectionMode SelectionMode
        {
            // The mode lives in the shared EtkaModel instance, not in this part; changing it
            // clears the current selection so nothing chosen under the old mode stays selected.
            get { return EtkaModel.Instance.SelectionMode; }
            set {
                EtkaModel.Instance.SelectionMode = value;
                Viewer.SelectionProvider.DeselectAll();
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public EtkaDocument EtkaDocument
        {
            // Null when the model is not an EtkaDocument.
            get { return Model as EtkaDocument; }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public event EventHandler<TextSelectedEventArgs> TextSelected;
        [System.Reflection.Obfuscation(Feature = "renaming")]
        public event EventHandler<TextSelectedEventArgs> TextDoubleSelected;
        [System.Reflection.Obfuscation(Feature = "renaming")]
        public event EventHandler<TextSelectedEventArgs> TextDeselected;

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public delegate string ToolTipCreator(string key);

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public ToolTipCreator ToolTipProvider { get; set; }


        /// <summary>
        /// Matching is case-insensitive with the invariant culture, so "abc" finds a line whose
        /// text is "ABC". Only direct children that are TextEditPart are searched, and several
        /// parts may share one text, so the list can hold more than one part.
        /// </summary>
        private IList<IEditPart> FindTextEditParts(string text)
        {
            IList<IEditPart> result = new List<IEditPart>();
            foreach (IEditPart child in Children)
            {
                TextEditPart textEditPart = child as TextEditPart;
                if (textEditPart != null)
                {
                    if (text.Equals(textEditPart.TextLine.Text, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.Add(textEditPart);
                    }
                }
            }
            return result;
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public virtual bool SelectText(string text, bool appendSelection = false)
        {
            if (appendSelection)
            {
                log.Info("Appending selection for \"" + text + "\"");
            }
            else
            {
                log.Info("Selecting \"" + text + "\"");
            }
            // Becomes true when at least one part matches, whether or not its selection state
            // actually changed.
            bool newlySelected = false;
            // Replacing the selection clears everything first; appending keeps the current
            // selection.
            if (! appendSelection )
                Viewer.SelectionProvider.DeselectAll();

            foreach (IEditPart editPart in FindTextEditParts(text))
            {
                newlySelected = true;
                if (appendSelection)
                {
                    Viewer.SelectionProvider.AppendSelection(editPart);


                }
                else
                {
                    Viewer.SelectionProvider.Select(editPart);
                }
            }

            return newlySelected;
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public virtual bool DeselectText(string text)
        {
            log.Info("Deselecting \"" + text + "\"");
            bool newlySelected = false;

            foreach (IEditPart child in Children)
            {
                TextEditPart textEditPart = child as TextEditPart;
                if (textEditPart != null)
                {
                    // Uses the same case-insensitive invariant comparison as FindTextEditParts.
                    if (string.Compare(textEditPart.TextLine.Text, text, true, CultureInfo.InvariantCulture) == 0)
                    {
                        // Reports a match, not whether the part was selected before.
                        newlySelected = true;
                        Viewer.SelectionProvider.Deselect(textEditPart);
                    }
                }
            }

            return newlySelected;
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public virtual void DeselectAll()
        {
            log.Info("Deselecting all");
            Viewer.SelectionProvider.DeselectAll();
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public virtual bool AppendFixedTextSelection(string text)
        {
            log.Info("Appending fixed selection for \"" + text + "\"");

            bool newlySelected = false;
            foreach (IEditPart text_edit_part in FindTextEditParts(text))
            {
                newlySelected = true;
                // Fixed selection exists only on EtkaSelectionManager; with another provider the
                // method still returns true for a match but nothing is selected.
                EtkaSelectionManager selectionProvider = Viewer.SelectionProvider as EtkaSelectionManager;
                if (selectionProvider != null)
                {
                    selectionProvider.AppendFixedSelection(text_edit_part);
                }
                else
                {
                    log.Debug("EtkaSelectionManager not found");
                }
            }
            return newlySelected;
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public void SetColor(string text, Color? color, string colorMap)
        {
            log.Info("Changing color for \"" + text + "\"");
            IRequest req = new SetColorRequest(color, colorMap);
            
            foreach (IEditPart textEditPart in FindTextEditParts(text))
            {
                // A null color together with a null map means the old color is only erased.
                // Otherwise the previous color is erased before the new one is shown, so each part
                // ends up with this request's color.
                if (color == null && colorMap == null)
                {
                    // Remove color
                    textEditPart.EraseTargetFeedback(req);
                }
                else
                {
                    // Set color
                    textEditPart.EraseTargetFeedback(req);
                    textEditPart.ShowTargetFeedback(req);
                }
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public void SetSelectionColor(string text, Color? selectionColor, string selectionColorMap)
        {
            log.Info("Changing selection color for \"" + text + "\"");
            IRequest req = new SetSelectionColorRequest(selectionColor, selectionColorMap);
            foreach (IEditPart textEditPart in FindTextEditParts(text))
            {
                // Sent through PerformRequest, which GeometricElementEditPart forwards as target
                // feedback to each installed edit policy that understands the request type.
                textEditPart.PerformRequest(req);
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public void SetHoverColor(string text, Color? hoverColor, string hoverColorMap)
        {
            log.Info("Changing hover color for \"" + text + "\"");
            IRequest req = new SetHoverColorRequest(hoverColor, hoverColorMap);
            foreach (IEditPart textEditPart in FindTextEditParts(text))
            {
                textEditPart.PerformRequest(req);
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public void SetSelectable(string text, bool isSelectable)
        {
            log.Info("Setting \"" + text + "\"" + (isSelectable ? "" : " not") + " selectable.");

            IRequest req = new Request();
            req.Type = "selectable";
            
            foreach (IEditPart textEditPart in FindTextEditParts(text))
            {
                // True shows and false erases the "selectable" feedback on every matching part.
                if (isSelectable)
                {
                    textEditPart.ShowTargetFeedback(req);
                }
                else
                {
                    textEditPart.EraseTargetFeedback(req);
                }
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public void DoHighlight(string text, bool isHighlighted)
        {
            if (isHighlighted)
            {
                log.Info("Highlighting \"" + text + "\"");
            }
            else
            {
                log.Info("Removing highlight for \"" + text + "\"");
            }

            // Remove all highlights
            RemoveAllHighlights();

            // Every child's highlight was erased just above, so when isHighlighted is true only
            // parts with this text get the highlight shown again.
            IRequest highlight_req = new Request();
            highlight_req.Type = "highlight";

            foreach (IEditPart textEditPart in FindTextEditParts(text))
            {
                if (isHighlighted)
                {
                    textEditPart.ShowTargetFeedback(highlight_req);
                }
                else
                {
                    textEditPart.EraseTargetFeedback(highlight_req);
                }
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public void RemoveAllHighlights()
        {
            log.Info("Removing all highlights");
            IRequest highlight_req = new Request();
            highlight_req.Type = "highlight";

            foreach (IEditPart editPart in Children)
            {

                // The erase goes to every direct child, whatever its type, not only to text parts.
                editPart.EraseTargetFeedback(highlight_req);
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public bool ShowOnlyGraphics
        {
            // Write-only: true shows the "hide" feedback on every child, and false erases it.
            // PolylineEditPart and SelectableGeometryElementEditPart install a HideEditPolicy for
            // it, and the latter counts as unselectable while that policy reports its feedback
            // shown.
            set
            {
                IRequest req = new Request();
                req.Type = "hide";

                foreach (IEditPart editPart in Children)
                {
                    if (value)
                    {
                        editPart.ShowTargetFeedback(req);
                    }
                    else
                    {
                        editPart.EraseTargetFeedback(req);
                    }
                }
            }
        }

        /// <summary>
        /// A null argument leaves that setting unchanged, so each property setter below can update
        /// a single value. Only children whose model is an MrciImageElement change, and their
        /// figure is repainted so the new filtering shows at once.
        /// </summary>
        private void SetResamplingOptions(ResamplingFilter? resamplingMethod, double? gammaFactor, double? filterScale)
        {
            foreach (IEditPart editPart in Children)
            {
                MrciImageElement imageElement = editPart.Model as MrciImageElement;
                if (imageElement != null)
                {
                    if (resamplingMethod.HasValue) imageElement.ResamplingMethod = resamplingMethod.Value;
                    if (gammaFactor.HasValue) imageElement.GammaFactor = gammaFactor.Value;
                    if (filterScale.HasValue) imageElement.FilterScale = filterScale.Value;
                    IGraphicalEditPart graphicalEditPart = editPart as IGraphicalEditPart;
                    if (graphicalEditPart != null)
                    {
                        graphicalEditPart.Figure.Repaint();
                    }
                }
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public ResamplingFilter ResamplingMethod
        {
            get
            {
                return EtkaModel.Instance.ResamplingMethod;
            }
            set
            {
                // Stored first in the shared model, which EtkaFigureFactory reads when it creates
                // image figures later, then applied to the existing image children.
                EtkaModel.Instance.ResamplingMethod = value;
                SetResamplingOptions(value, null, null);
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public double GammaFactor
        {
            set
            {
                // The value is stored and pushed once per child, which gives the same result as a
                // single call; with no children the loop body never runs, so the model value stays
                // unchanged.
                foreach (IEditPart child in Children)
                {
                    EtkaModel.Instance.GammaFactor = value;
                    SetResamplingOptions(null, value, null);
                }
            }
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public double FilterScale
        {
            set
            {
                // Same pattern as GammaFactor: with no children the stored value is not updated.
                foreach (IEditPart child in Children)
                {
                    EtkaModel.Instance.FilterScale = value;
                    SetResamplingOptions(null, null, value);
                }
            }
        }

        /// <summary>
        /// There are three outcomes. With no provider, the figure's tooltip is returned as is. With
        /// a provider and a non-null tooltip, the provider's mapping of it is returned. With a
        /// provider and a null tooltip, null is returned without calling the provider.
        /// </summary>
        public string getToolTip(IFigure figure)
        {
            string toolTip = figure.ToolTip;
            if (ToolTipProvider == null)
            {
                return toolTip;
            }
            if (toolTip != null)
            {
                return ToolTipProvider(toolTip);
            }
            return null;
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public virtual IDictionary<string, ICollection<string>> GetAllDependentElementTexts()
        {
            // Keyed by each element's original text. Children whose text is null or empty are
            // skipped, and when two children share a text only the first child's entry is kept.
            IDictionary<string, ICollection<string>> result = new Dictionary<string, ICollection<string>>();
            foreach (IEditPart state in Children)
            {
              
                IElement element = state.Model as IElement;
                if (element != null)
                {
                    string originalText;
                    // Only the out text is used as the key; the texts are then collected by
                    // walking from this child's direct dependents, not from the child itself.
                    IList<IElement> dependentElements = EtkaModel.Instance.GetDependentElements(CollectionsUtil.SingletonList(element), out originalText);
                    if (originalText != null && !originalText.Equals("") && !result.ContainsKey(originalText))
                    {
                        // A copy is passed because getDependentElementTexts empties the list it is
                        // given.
                        result.Add(originalText, getDependentElementTexts(new List<IElement>(dependentElements)));
                    }
                }
            }
            return result;
        }

        [System.Reflection.Obfuscation(Feature = "renaming")]
        public virtual ICollection<string> GetDependentElementTexts(string text)
        {
            // All matching text parts seed one shared walk, so their dependents merge into one
            // collection.
            List<IElement> elements = new List<IElement>();

            foreach (IEditPart editPart in FindTextEditParts(text))
            {
                IElement element = editPart.Model as IElement;
                if (element != null)
                {
                    elements.Add(element);
                }
            }
            return getDependentElementTexts(elements);
        }

        /// <summary>
        /// Breadth-first walk over the dependency graph that uses the list as a queue and empties
        /// it, so callers pass a list they own. processedElements stops cycles from looping. If A
        /// depends on B and B on A, A yields its text and B is queued; B then yields its text, and
        /// A is not queued again, giving [textA, textB].
        /// </summary>
        private ICollection<string> getDependentElementTexts(IList<IElement> elements)
        {
            ICollection<string> result = new System.Collections.Generic.List<string>();
            List<IElement> processedElements = new List<IElement>();
            while (elements.Count > 0)
            {
                IElement element = elements[0];
                elements.RemoveAt(0);
                if (element != null)
                {
                    processedElements.Add(element);
                    string originalText;
                    IList<IElement> dependentElements = EtkaModel.Instance.GetDependentElements(CollectionsUtil.SingletonList(element), out originalText);
                    // This is the text the model returns for this single element; a duplicate is
                    // dropped, so each text appears once.
                    if (!result.Contains(originalText))
                    {
                        result.Add(originalText);
                    }
                    foreach (IElement dependentElement in dependentElements)
                    {
                        // Elements already waiting or already visited are skipped; each Contains
                        // check scans its whole list.
                        if (dependentElement != null
                            && !elements.Contains(dependentElement)
                            && !processedElements.Contains(dependentElement))
                        {
                            elements.Add(dependentElement);
                        }
                    }
                }
            }
            return result;
        }

        internal virtual void OnTextSelected(Object source, string text)
        {
            // Called from other controller code; with no subscriber nothing is raised.
            if (TextSelected != null)
            {
                TextSelected(source, new TextSelectedEventArgs(text));
            }
        }

        internal virtual void OnTextDoubleSelected(Object source, string text)
        {
            // Raised only when TextDoubleSelected has a subscriber.
            if (TextDoubleSelected != null)
            {
                TextDoubleSelected(source, new TextSelectedEventArgs(text));
            }
        }

        internal virtual void OnTextDeselected(Object source, string text)
        {
            // Raised only when TextDeselected has a subscriber.
            if (TextDeselected != null)
            {
                TextDeselected(source, new TextSelectedEventArgs(text));
            }
        }

        protected override IFigureFactory CreateBasicFigureFactory()
        {
            // Figures for this document's children come from EtkaFigureFactory, which applies the
            // Etka text, polygon and image settings.
            return new EtkaFigureFactory();
        }
    }

    /// <summary>
    /// Event data for the three text events: the matched text, set once in the constructor and
    /// read-only afterwards.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming",
    ApplyToMembers = true)]
    public class TextSelectedEventArgs : EventArgs
    {
        private string text;
        public TextSelectedEventArgs(string text)
        {
            this.text = text;
        }
        public string Text
        {
            get { return text; }
        }
    }
}
