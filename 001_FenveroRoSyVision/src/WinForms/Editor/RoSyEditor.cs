/*
 * Hosts a graphical editor for a document loaded from a Vellelix file named by a string input.
 * CreateEditor must be given the parent control: it runs the bootstrap, registers the geometry and
 * graphics factories, attaches the viewer to the control and installs the edit part factory, a
 * scalable root, a zoom range and zoom actions. Assigning EditorInput clears the model and, once
 * the viewer has a control, loads the file and stores its document as Model. If the input arrives
 * before CreateEditor, the load is deferred until then. Each Model assignment pushes contents into
 * the viewer, releases the previous model and file, and raises ModelChanged.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Model;
using Fenvero.RoSyVision.Vellelix;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Controller;
using Fenvero.RoSyVision.Core.Editor.Action;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditParts;
using RSU = Fenvero.Util;
using System.Reflection;

namespace Fenvero.RoSyVision.WinForms.Editor {

    [System.Reflection.Obfuscation(ApplyToMembers = true, Feature = "renaming")] // prevent renaming members, but because class is public, renaming it inside has catastrophic consequences
    public class RoSyEditor : IServiceProvider, IDisposable {
        private static readonly RSU.Logging.ILog log = RSU.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private VellelixFileFactory vellelixFileFactory;


        public RoSyEditor() {
        }


        public event EventHandler ModelChanged;

        private EditDomain editDomain = new EditDomain();



        /// <summary>
        /// Any other service type yields null. The zoom manager and event dispatcher are read as
        /// viewer properties, so calling this before CreateEditor creates a viewer with no control.
        /// </summary>
        public virtual object GetService(Type serviceType) {
            if (serviceType == typeof(ActionRegistry)) {
                return ActionRegistry;
            }
            if (serviceType == typeof(ZoomManager)) {
                return GraphicalViewer.GetProperty(ZoomManager.Key);
            }
            if (serviceType == typeof(Fenvero.RoSyVision.Core.View.WinForms.IEventDispatcher)) {
                return GraphicalViewer.GetProperty("EventDispatcher");
            }
            return null;
        }

        /// <summary>
        /// Create and initialize the actual editor
        /// </summary>
        public void CreateEditor(Control parent) {

            RSU.Bootstrap.RoSyStarter.Start();

            control = parent;
            InitModelFactories();
            CreateGraphicalViewer();

            // Picks up an input assigned before a control existed: InitializeGraphicalViewer
            // returned early then. The null-model check stops a second load.
            if (editorInput != null && this.Model == null) {
                InitializeGraphicalViewer();
            }
        }

        protected void InitModelFactories() {
            // The ContainsKey checks keep factories already registered under these URIs and make
            // repeated CreateEditor calls harmless.
            if (!Registry.Instance.ContainsKey(Fenvero.RoSyVision.Model.Geometry.GeometryFactory.NAMESPACE_URI)) {
                Registry.Instance.Add(Fenvero.RoSyVision.Model.Geometry.GeometryFactory.NAMESPACE_URI, Fenvero.RoSyVision.Model.Impl.Geometry.GeometryFactoryImpl.Instance);
            }

            if (!Registry.Instance.ContainsKey(Fenvero.RoSyVision.Model.Graphics.GraphicsFactory.NAMESPACE_URI)) {
                Registry.Instance.Add(Fenvero.RoSyVision.Model.Graphics.GraphicsFactory.NAMESPACE_URI, Fenvero.RoSyVision.Model.Impl.Graphics.GraphicsFactoryImpl.Instance);
            }
        }

        protected void CreateModel() {
            Stopwatch watch = null;
            if (log.IsTraceEnabled) {
                watch = Stopwatch.StartNew();
            }
            VellelixFileFactory factory = VellelixFileFactory;

            VellelixFile vellelixFile = factory.CreateFile(editorInput);

            // Only files hinted as Zdg are opened writable; every other file type is opened
            // read-only.
            bool oldStyle = factory.GetFileTypeHint(editorInput) == Fenvero.RoSyVision.Vellelix.VellelixFileFactory.FileTypeHint.Zdg;

            vellelixFile.IsReadOnly = !oldStyle;
            vellelixFile.Open();

            // Order matters: the Model setter closes the previous file through the vellelixFile field.
            // Storing the new file first would make it close the new one.
            this.Model = vellelixFile.Document;
            this.vellelixFile = vellelixFile;
            // The watch only exists when trace logging was on at the start, so timing costs
            // nothing otherwise.
            if (watch != null) {
                log.Trace("Created model in " + watch.ElapsedMilliseconds + " ms");
            }
        }

        /*
         * Disposes the current model and closes its file
         */
        protected void DisposeModel() {
            // The model field is cleared only when the model is IDisposable; the file is closed
            // and dropped either way, so calling this twice is harmless.
            var disposable = model as IDisposable;
            if (disposable != null) {
                disposable.Dispose();
                model = null;
            }
            if (vellelixFile != null) {
                vellelixFile.Close();
                vellelixFile = null;
            }
        }


        private System.Windows.Forms.Control control;

        private IEditPartViewer graphicalViewer;



        [System.Reflection.Obfuscation(ApplyToMembers = true, Feature = "renaming")]
        public IEditPartViewer GraphicalViewer {
            get {
                // Goes through the setter so the default scrolling viewer is also registered with
                // the edit domain.
                if (graphicalViewer == null) {
                    GraphicalViewer = new ScrollingGraphicalViewer();
                }
                return graphicalViewer;
            }
            set {
                // The outgoing viewer is removed from the domain before the new one is added;
                // assigning null just detaches.
                if (graphicalViewer != null) {
                    EditDomain.RemoveViewer(graphicalViewer);
                }

                graphicalViewer = value;

                if (graphicalViewer != null) {
                    EditDomain.AddViewer(graphicalViewer);
                }
            }
        }

        object model;

        //simply a wrapper for an URI
        private string editorInput;
        public string EditorInput {
            set{
                //do not dispose: the Model property will be dealing with this when we set it.
                this.Model = null;

                // A null input leaves the editor empty; a non-null one reloads even when it names
                // the same file again.
                editorInput = value;
                if (editorInput != null) {
                    InitializeGraphicalViewer();
                }
            }
            get{
                return editorInput;
            }
        }


        public EditDomain EditDomain {
            get {
                return editDomain;
            }
            set {
                editDomain = value;
            }
        }


        VellelixFile vellelixFile;


        /// <summary>
        /// Built once on first use; subclasses change the file factory by overriding
        /// CreateVellelixFileFactory.
        /// </summary>
        public virtual VellelixFileFactory VellelixFileFactory {
            get {
                if (vellelixFileFactory == null) {
                    vellelixFileFactory = CreateVellelixFileFactory();
                }
                return vellelixFileFactory;
            }
        }

        protected virtual VellelixFileFactory CreateVellelixFileFactory() {
            return new VellelixFileFactory();
        }


        /// <summary>
        /// Model gets or sets model. 
        /// </summary>
        public object Model {
            get {
                return model;
            }
            set {
                // Runs for every assignment, null included. Contents reach the viewer only once it
                // has a control, and ModelChanged is raised in every case. The old parts go
                // before the old model is disposed: deselecting them still reads it.
                if (GraphicalViewer.Control != null) {
                    GraphicalViewer.SetContents(value);
                }
                DisposeModel();
                model = value;

                OnModelChanged();
            }
        }

        private ActionRegistry actionRegistry;

        protected ActionRegistry ActionRegistry {
            get {
                // Created on first use, so GetService and ConfigureGraphicalViewer share one
                // registry.
                if (actionRegistry == null) {
                    actionRegistry = new ActionRegistry();
                }
                return actionRegistry;
            }
        }




        protected void CreateGraphicalViewer() {
            // The control set in CreateEditor must be assigned before configuration; while it is
            // null, Model assignments and input loads skip the viewer.
            GraphicalViewer.Control = control;
            ConfigureGraphicalViewer();
        }

        protected void ConfigureGraphicalViewer() {
            GraphicalViewer.EditPartFactory = CreateEditPartFactory();
            
            // InitializeGraphicalViewer casts the root to this type, so replacing it with another
            // root edit part breaks loading.
            ScalableRootEditPart rootEditPart = new ScalableRootEditPart();
            GraphicalViewer.RootEditPart = rootEditPart;

            rootEditPart.ZoomManager.ZoomRange = new DynamicZoomRange(0.001, 100, 2);

            // Create zoom-actions
            IAction zoomIn = new ZoomInAction(rootEditPart.ZoomManager);
            IAction zoomOut = new ZoomOutAction(rootEditPart.ZoomManager);
            // Registered here so callers obtaining the ActionRegistry through GetService can find
            // the zoom actions.
            ActionRegistry.RegisterAction(zoomIn);
            ActionRegistry.RegisterAction(zoomOut);

            // fill up combobox with contributions
            rootEditPart.ZoomManager.ZoomLevelContributions.Add(ZoomManager.FitWidth);
            rootEditPart.ZoomManager.ZoomLevelContributions.Add(ZoomManager.FitHeight);
            rootEditPart.ZoomManager.ZoomLevelContributions.Add(ZoomManager.FitPage);

            
        }

        /*
         * Object listens for model changed, if any, dispatch
         */
        protected virtual void OnModelChanged() {
            // Raised with EventArgs.Empty after each Model assignment, including null.
            if (ModelChanged != null) {
                ModelChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /*
         * Instantiates the editor input, sets that as the viewer
         * contents and fits it to the page
         */
        protected virtual void InitializeGraphicalViewer() {
            if (GraphicalViewer.Control == null) {
                // Not ready yet, it will update later in graphical viewer
                return;
            }

            // On failure the error is logged, Model is set to null so the previous model and file
            // are released, and the exception is rethrown; the zoom level is then left untouched.
            try {
                CreateModel();
            }  catch (Exception e) {
                log.Error("Could not load input from " + editorInput, e);
                this.Model = null;
                throw;
            }
            
            ScalableRootEditPart rootEditPart = (ScalableRootEditPart)GraphicalViewer.RootEditPart;
            // Zoom is reset to FitPage after every successful load, so a new input always starts
            // fully visible.
            rootEditPart.ZoomManager.ZoomLevel = ZoomManager.FitPage;
           
        }

        protected virtual IEditPartFactory CreateEditPartFactory() {
            string factoryName = RoSyVision.Controller.Settings.Default.Editor_EditPartFactory;
            IEditPartFactory factory = null;

            // Try to instantiate via factory name, if specified in config file.
            if (factoryName != null) {
                try {
                    // Type.GetType with true throws when the name can't be resolved; that, a
                    // missing public parameterless constructor or a type that is not an
                    // IEditPartFactory all land in the catch.
                    factory = (IEditPartFactory)Activator.CreateInstance(
                            Type.GetType(factoryName, true));
                } catch (Exception) {
                    // Ignore faulty settings
                }
            }

            // Use our default factory if custom factory wasn't specified or
            // it couldn't be instantiated.
            if (factory == null) {
                factory = new SimpleEditPartFactory();
            }

            return factory;
        }

        #region IDisposable implementation

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        ~RoSyEditor() {
            Dispose(false);
        }

        /// <summary>
        /// Cleanup runs only on explicit Dispose; the finalizer path does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // The active tool is cleared before the file and model are released.
                EditDomain.ActiveTool = null;

                if (vellelixFile != null) {
                    vellelixFile.Dispose();
                }

                DisposeModel();

                if (actionRegistry != null) {
                    // Nulling the field means a later ActionRegistry access builds a new, empty
                    // registry.
                    actionRegistry.Dispose();
                    actionRegistry = null;
                }
            }
        }

        #endregion
    }
}
