/*
 * Unit tests for the model types and a double extension: the high-score list keeps ten entries,
 * newest first; difficulties are looked up by name; bad segment counts and names are rejected; and
 * two positions count as close within five units either way.
 */
using System;
using System.Linq;
using Microsoft.Phone.Controls;
using PhotoMash.Extensions;
using PhotoMash.Models;
using Xunit;

namespace PhotoMash.Tests
{
    public class ModelTests
    {
        [Fact]
        public void HighScoresKeepTheTenNewestNewestFirst()
        {
            var start = new DateTime(2026, 1, 1);
            // Twelve scores, days 0 to 11, added out of order.
            var days = new[] { 5, 0, 11, 3, 8, 1, 10, 2, 7, 4, 9, 6 };
            var scores = new HighScoreCollection<HighScore>(hs => hs.Date);

            // AddRange adds through the collection's own ordering and trimming.
            scores.AddRange(days.Select(d => new HighScore { Date = start.AddDays(d) }));

            // Range(2, 10) gives days 2 to 11, reversed to put the newest first; days 0 and 1, the
            // oldest, are dropped.
            var expected = Enumerable.Range(2, 10).Reverse().Select(d => start.AddDays(d));
            Assert.Equal(expected, scores.Select(hs => hs.Date));
        }

        [Fact]
        public void DifficultiesAreFoundByNameInAnyCase()
        {
            var difficulties = new DifficultyList();

            // The mixed-case name still finds the "Medium" preset.
            var medium = difficulties["mEDIUM"];

            Assert.Equal("Medium", medium.Name);
            Assert.Equal(5, medium.Segments[PageOrientation.Portrait].VerticalSegments);
            Assert.Equal(20, medium.Segments[PageOrientation.Landscape].TotalSegments);
            // An unknown name gives null instead of throwing.
            Assert.Null(difficulties["Impossible"]);
        }

        [Fact]
        public void BadSegmentCountsAndNamesAreRejected()
        {
            var count = new SegmentCount();

            Assert.Throws<ArgumentOutOfRangeException>(() => count.HorizontalSegments = 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => count.VerticalSegments = -1);
            // No count was accepted, so the total is still zero.
            Assert.Equal(0, count.TotalSegments);
            // xUnit's Throws wants the exact type, so a null name must throw ArgumentException
            // itself, not ArgumentNullException.
            Assert.Throws<ArgumentException>(() => new Difficulty { Name = "" });
            Assert.Throws<ArgumentException>(() => new Difficulty { Name = null });
        }

        [Fact]
        public void TilePositionsAreCloseWithinFivePixels()
        {
            // A gap of exactly 5 counts as close, in either order; 5.1 does not.
            Assert.True(10.0.IsCloseTo(15.0));
            Assert.True(15.0.IsCloseTo(10.0));
            Assert.False(10.0.IsCloseTo(15.1));
            Assert.False(10.0.IsCloseTo(4.9));
        }
    }
}
