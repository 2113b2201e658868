using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhotoMash
{
    public partial class App : Application
    {
        private static MainViewModel viewModel = null;

        /// <summary>
        /// The view model that the pages share, created on first use.
        /// </summary>
        public static MainViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = new MainViewModel();
                }

                return viewModel;
            }
        }

        public App()
        {
            InitializeComponent();

            // The phone navigates to the manifest's default page in the root visual, which must be
            // a PhoneApplicationFrame.
            RootVisual = new PhoneApplicationFrame();
        }

        // A deactivated app may be ended without another event, so the settings are saved on
        // Deactivated as well as on Closing. App.xaml wires both to PhoneApplicationService.
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            ViewModel.Settings.SaveToFile();
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            ViewModel.Settings.SaveToFile();
        }
    }
}
