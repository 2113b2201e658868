using System.IO;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Marketplace;
using PhotoMash.Models;
using PhotoMash.Storage;

namespace PhotoMash
{
    /// <summary>
    /// The view model behind App.ViewModel: the saved settings, the difficulty presets and whether
    /// the app runs as a trial.
    /// </summary>
    public class MainViewModel
    {
        public MainViewModel()
        {
            Settings = Settings.FromFile();

            // A new file, or one saved before any game was won, has no high scores, and GamePage
            // adds to them on a win.
            if (Settings.HighScores == null)
            {
                Settings.HighScores = new HighScoreCollection<HighScore>(hs => hs.Date);
            }

            Difficulties = new DifficultyList();
            IsTrial = new LicenseInformation().IsTrial();
        }

        public Settings Settings { get; private set; }

        public DifficultyList Difficulties { get; private set; }

        public bool IsTrial { get; private set; }

        /// <summary>
        /// Makes a bitmap from Settings.Image, the chosen photo or the board of a saved game. With
        /// no image this throws, and GamePage reports it and goes back to the main page.
        /// </summary>
        public BitmapImage RetrieveImage()
        {
            using (var stream = new MemoryStream(Settings.Image))
            {
                var bitmap = new BitmapImage();
                bitmap.SetSource(stream);
                return bitmap;
            }
        }
    }
}
