/*
 * Shows a WinForms host driving the service through window handles. Two docked panels supply the
 * handles for the view and the overview, and the form's Load event creates both and loads the file
 * named by the first argument. Resize events pass the panel sizes on, and closing the form
 * destroys the views. The view must exist before CreateOverview, which is why the calls keep this
 * order.
 */
using System;
using System.Windows.Forms;

namespace RoSyHost
{
    /// <summary>
    /// The host's part: a form with a panel for the view and one for the overview; the service
    /// does the rest. Usage: RoSyHost.exe drawing.zgd
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "RoSyHost", Width = 900, Height = 600 };
            var overviewPanel = new Panel { Dock = DockStyle.Right, Width = 220 };
            var viewPanel = new Panel { Dock = DockStyle.Fill };
            form.Controls.Add(viewPanel);
            form.Controls.Add(overviewPanel);

            IRoSyVisionService service = new Fenvero.RoSyVisionService();
            form.Load += (sender, e) =>
            {
                // Reading Handle creates the panel's window if needed; the service finds the panel
                // from the handle because both live in this process.
                service.CreateRoSyView(viewPanel.Handle);
                service.CreateOverview(overviewPanel.Handle);
                if (args.Length > 0)
                {
                    service.LoadVELLELIXFile(args[0], 1);
                }
            };
            // The service's controls don't dock, so every panel resize is passed on.
            viewPanel.Resize += (sender, e) => service.SetSize(viewPanel.Width, viewPanel.Height);
            overviewPanel.Resize += (sender, e) => service.SetOverviewSize(overviewPanel.Width, overviewPanel.Height);
            form.FormClosed += (sender, e) => service.DestroyRoSyView();
            Application.Run(form);
        }
    }
}
