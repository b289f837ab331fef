using System.Windows;

namespace ControlSurfaceEditor
{
    /// <summary>
    /// The main window; it holds one MainUserControl.
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }
    }
}
