/*
 * Integration tests that save Settings to settings.dat in isolated storage and read them back
 * through a new MainViewModel, check the defaults when no file exists, check RetrieveImage with
 * and without an image, and check that replacing a difficulty in the list stores its name as the
 * chosen one.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using PhotoMash.Models;
using Xunit;

namespace PhotoMash.Tests
{
    /// <summary>
    /// Everything here reads or writes settings.dat, so these tests run one at a time.
    /// </summary>
    [Collection("IsolatedStorage")]
    public class StorageTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with no saved
        /// settings.dat.
        /// </summary>
        public StorageTests()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists("settings.dat"))
                {
                    store.DeleteFile("settings.dat");
                }
            }
        }

        [Fact]
        public void SavedGameInProgressAndHighScoresAreReadBack()
        {
            // With no file yet, this view model starts from defaults, and its constructor supplies
            // an empty HighScores to add to.
            var settings = new MainViewModel().Settings;
            settings.Difficulty = "Hard";
            settings.GameInProgress = true;
            settings.InProgressGameDifficulty = "Medium";
            settings.Moves = 12;
            settings.Seconds = 65;
            settings.Image = new byte[] { 1, 2, 3 };
            // Positions map a string key to a Point, and the Y value is checked after the round
            // trip.
            settings.Positions = new Dictionary<string, Point> { { "160,0", new Point { X = 0, Y = 157 } } };
            settings.HighScores.Add(new HighScore
            {
                Date = new DateTime(2026, 1, 2),
                Moves = 30,
                Seconds = 90,
                Difficulty = new DifficultyList()["Easy"],
                GameBoardImageBytes = new byte[] { 4, 5 }
            });
            // Everything above must be written before the next view model reads the file.
            settings.SaveToFile();

            // A second view model reads settings.dat afresh, so each assert below checks what
            // survived the save.
            var loaded = new MainViewModel().Settings;

            Assert.Equal("Hard", loaded.Difficulty);
            Assert.True(loaded.GameInProgress);
            Assert.Equal("Medium", loaded.InProgressGameDifficulty);
            Assert.Equal(12, loaded.Moves);
            Assert.Equal(65, loaded.Seconds);
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.Image);
            Assert.Equal(157, loaded.Positions["160,0"].Y);
            // Single fails unless exactly one score was loaded, and returns it for the checks
            // below.
            var score = Assert.Single(loaded.HighScores);
            Assert.Equal(new DateTime(2026, 1, 2), score.Date);
            Assert.Equal(30, score.Moves);
            Assert.Equal(90, score.Seconds);
            // The difficulty is saved as a whole object, so its name comes back with it.
            Assert.Equal("Easy", score.Difficulty.Name);
            Assert.Equal(new byte[] { 4, 5 }, score.GameBoardImageBytes);

            // A loaded collection still puts a newer score first.
            loaded.HighScores.Add(new HighScore { Date = new DateTime(2026, 3, 4) });
            Assert.Equal(new DateTime(2026, 3, 4), loaded.HighScores[0].Date);
        }

        [Fact]
        public void WithNoSettingsFileTheViewModelStartsEasyWithEmptyHighScores()
        {
            var viewModel = new MainViewModel();

            Assert.Equal("Easy", viewModel.Settings.Difficulty);
            Assert.False(viewModel.Settings.GameInProgress);
            // No file means no saved scores, so the list comes from the view model's constructor
            // and is empty, not null.
            Assert.Empty(viewModel.Settings.HighScores);
            Assert.True(viewModel.IsTrial);

            // The supplied list takes new scores.
            viewModel.Settings.HighScores.Add(new HighScore { Date = DateTime.Now });
            Assert.Single(viewModel.Settings.HighScores);
        }

        [Fact]
        public void RetrieveImageNeedsAnImage()
        {
            var viewModel = new MainViewModel();

            // Image is null, so MemoryStream throws ArgumentNullException, which ThrowsAny accepts
            // as an ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => viewModel.RetrieveImage());

            // Any non-empty bytes are enough for a bitmap here.
            viewModel.Settings.Image = new byte[] { 0xFF, 0xD8, 0xFF };
            Assert.NotNull(viewModel.RetrieveImage());
        }

        [Fact]
        public void ReplacingADifficultyStoresItsNameAsTheChosenOne()
        {
            // App.ViewModel is one static instance, built on first use and shared by everything
            // that runs in this process.
            var difficulties = App.ViewModel.Difficulties;

            // Per the assert below, assigning at an index stores the new item's Name, in its own
            // case, as the chosen difficulty.
            difficulties[0] = difficulties["hard"];

            Assert.Equal("Hard", App.ViewModel.Settings.Difficulty);
        }
    }
}
