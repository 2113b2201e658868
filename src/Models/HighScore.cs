using System;
using System.Runtime.Serialization;

namespace PhotoMash.Models
{
    /// <summary>
    /// A won game, kept in Settings.HighScores and saved with it in settings.dat.
    /// </summary>
    [DataContract]
    public class HighScore
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public int Moves { get; set; }

        [DataMember]
        public int Seconds { get; set; }

        [DataMember]
        public Difficulty Difficulty { get; set; }

        /// <summary>
        /// The JPEG thumbnail of the solved board.
        /// </summary>
        [DataMember]
        public byte[] GameBoardImageBytes { get; set; }
    }
}
