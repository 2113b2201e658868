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

        /// <summary>
        /// The frame that the phone opens the pages in.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();

            // The phone navigates to the manifest's default page in the root visual, which must be
            // a PhoneApplicationFrame.
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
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
