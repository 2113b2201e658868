using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using PhotoMash.Models;

namespace PhotoMash
{
    public partial class MainPage : PhoneApplicationPage
    {
        private PhotoChooserTask photoChooserTask;

        public MainPage()
        {
            InitializeComponent();
            DataContext = App.ViewModel;

            // The chooser is made and subscribed here, so a photo chosen while the app was
            // tombstoned still reaches the handler when the page is made again.
            photoChooserTask = new PhotoChooserTask();
            photoChooserTask.Completed += photoChooserTask_Completed;
            Loaded += MainPage_Loaded;
        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            lstDifficulties.SelectedItem = App.ViewModel.Difficulties[App.ViewModel.Settings.Difficulty];
        }

        private void lstDifficulties_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var difficulty = lstDifficulties.SelectedItem as Difficulty;
            if (difficulty != null)
            {
                App.ViewModel.Settings.Difficulty = difficulty.Name;
            }
        }

        private void btnNewGame_Click(object sender, RoutedEventArgs e)
        {
            photoChooserTask.Show();
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            // GamePage restores the saved game while Settings.GameInProgress is set.
            OpenGamePage();
        }

        private void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            // A cancelled chooser comes back without a photo and changes nothing.
            if (e.TaskResult != TaskResult.OK)
            {
                return;
            }

            var settings = App.ViewModel.Settings;
            using (var stream = new MemoryStream())
            {
                e.ChosenPhoto.CopyTo(stream);
                settings.Image = stream.ToArray();
            }
            settings.GameInProgress = false;
            OpenGamePage();
        }

        private void OpenGamePage()
        {
            // GamePage knows only Portrait and Landscape, while the page may be held in a side of
            // either, such as LandscapeLeft, which carries the Landscape flag.
            var orientation = (Orientation & PageOrientation.Landscape) == PageOrientation.Landscape ?
                PageOrientation.Landscape :
                PageOrientation.Portrait;

            Dispatcher.BeginInvoke(() => NavigationService.Navigate(new Uri("/GamePage.xaml?orientation=" + orientation, UriKind.Relative)));
        }
    }
}
