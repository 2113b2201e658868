/*
 * Holds the app's persisted options and saved game state, loading and saving them as a
 * DataContract-serialized settings.dat in isolated storage. Most properties raise PropertyChanged
 * on each set so bindings refresh, but BackgroundMusicEnabled and Positions are plain
 * auto-properties that raise nothing. FromFile yields an instance, which callers change and then
 * persist with SaveToFile, and each write replaces the file's whole previous content.
 */
using PhotoMash.Models;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Windows;

namespace PhotoMash.Storage
{
    [DataContract]
    public class Settings : System.ComponentModel.INotifyPropertyChanged
    {
        private byte[] image;

        private string difficulty;

        private bool gameInProgress;

        private int moves;

        private int seconds;

        private string inProgressGameDifficulty;

        /// <summary>
        /// The constructor does not create this, so HighScores stays null until it is assigned or
        /// read back from a file that holds it.
        /// </summary>
        private HighScoreCollection<HighScore> highscores;


        [DataMember]
        public bool BackgroundMusicEnabled { get; set; }

        [DataMember]
        public string Difficulty
        {
            get { return difficulty; }
            set
            {
                difficulty = value;
                NotifyPropertyChanged("Difficulty");
            }
        }

        [DataMember]
        public HighScoreCollection<HighScore> HighScores
        {
            get { return highscores; }
            set
            {
                highscores = value;
                NotifyPropertyChanged("HighScores");
            }
        }
   
        [DataMember]
        public bool GameInProgress
        {
            get { return gameInProgress; }
            set
            {
                gameInProgress = value;
                NotifyPropertyChanged("GameInProgress");
            }
        }
        
        [DataMember]
        public int Moves
        {
            get { return moves; }
            set
            {
                moves = value;

                NotifyPropertyChanged("Moves");
            }
        }
        
        [DataMember]
        public int Seconds
        {
            get { return seconds; }
            set
            {
                seconds = value;
                NotifyPropertyChanged("Seconds");
            }
        }
        
        [DataMember]
        public byte[] Image
        {
            get { return image; }
            set
            {
                image = value;
                NotifyPropertyChanged("Image");
            }
        }
        
        /// <summary>
        /// Starts null on a new instance and raises no change notification when replaced.
        /// </summary>
        [DataMember]
        public Dictionary<string, Point> Positions { get; set; }

        [DataMember]
        public string InProgressGameDifficulty
        {
            get { return inProgressGameDifficulty; }
            set
            {
                inProgressGameDifficulty = value;
                NotifyPropertyChanged("InProgressGameDifficulty");
            }
        }

        /// <summary>
        /// Runs only for new Settings. DataContractSerializer builds deserialized instances without
        /// calling this constructor, so a loaded file keeps whatever Difficulty it stored.
        /// </summary>
        public Settings()
        {
            //default difficulty is easy
            Difficulty = "Easy";
        }

        public static Settings FromFile()
        {
            Settings settings = null;

            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // OpenOrCreate turns a missing file into an empty one, so a first run reads zero
                // bytes and falls through to defaults.
                using (var stream = new IsolatedStorageFileStream("settings.dat",
                    FileMode.OpenOrCreate, store))
                {
                    if (stream.Length > 0)
                    {
                        var serializer = new DataContractSerializer(typeof(Settings));
                        // The as cast gives null if the stream holds some other type, which also
                        // falls back to a new Settings; malformed content throws out of this
                        // method.
                        settings = serializer.ReadObject(stream) as Settings;
                    }
                }

                if(settings == null)
                {
                    settings = new Settings();
                }
            }

            return settings;
        }

        public void SaveToFile()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // FileMode.Create truncates any existing file, so the old content is fully
                // replaced rather than partly overwritten.
                using (var stream = new IsolatedStorageFileStream("settings.dat",
                    FileMode.Create, store))
                {
                    var serializer = new DataContractSerializer(typeof(Settings));
                    serializer.WriteObject(stream, this);
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            
            if (null != handler)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
