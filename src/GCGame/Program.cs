/*
 * Starts the app: it enables visual styles, then runs ToolsForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace GCLaunch
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ToolsForm());
        }
    }
}
