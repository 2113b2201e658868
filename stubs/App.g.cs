// Stand-in for App.g.cs, which the phone's XAML build generates from App.xaml. There its
// InitializeComponent loads App.xaml and wires PhoneApplicationService's events; here there is no
// XAML to load.
namespace PhotoMash
{
    public partial class App
    {
        private void InitializeComponent()
        {
        }
    }
}
