/*
 * Loads its XAML, then binds the control to the app-wide view model, the shared state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PhotoMash.UserControls
{
    public partial class ScoresUserControl : UserControl
    {
        public ScoresUserControl()
        {
            InitializeComponent();
            DataContext = App.ViewModel;
        }
    }
}
