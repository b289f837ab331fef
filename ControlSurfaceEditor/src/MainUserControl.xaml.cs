using System;
using System.Windows;
using System.Windows.Controls;

namespace View
{
    /// <summary>
    /// The editor's view over a MainViewModel. Once loaded it opens the definitions file.
    /// </summary>
    public partial class MainUserControl : UserControl
    {
        /// <summary>
        /// Set by App before the window opens.
        /// </summary>
        public static String myControlSurfaceDefinitionsFilepath;

        public MainUserControl()
        {
            InitializeComponent();
            ViewModel.MainViewModel vm = new ViewModel.MainViewModel();
            DataContext = vm;
            Loaded += delegate { vm.Cmd_File_Load.Execute(myControlSurfaceDefinitionsFilepath); };
        }
    }
}
