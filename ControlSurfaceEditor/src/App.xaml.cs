/*
 * Sets where the control surface definitions file is read from at startup: a default path under
 * the user's application data folder, replaced by the first command-line argument when one is
 * given.
 */
using System;
using System.Windows;

namespace ControlSurfaceEditor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        void app_Startup(object sender, StartupEventArgs e)
        {
            View.MainUserControl.myControlSurfaceDefinitionsFilepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            View.MainUserControl.myControlSurfaceDefinitionsFilepath += "\\teltator\\forte 2\\MyControlSurfaceDefinitions.xml";
            // ControlSurfaceEditor.exe [myControlSurfaceDefinitions.xml filepath]
            if (e.Args.Length == 0) return;
            // Only the first argument is used; any extra arguments are ignored.
            View.MainUserControl.myControlSurfaceDefinitionsFilepath = e.Args[0];
        }
    }
}
