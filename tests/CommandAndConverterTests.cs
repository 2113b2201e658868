/*
 * Unit tests for DirectCommand and the binding converters: when a command runs and raises
 * OnExecuted, and what each converter returns for true, false, empty, null and "invert" inputs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using PhotoMash.Commands;
using PhotoMash.Converters;
using Xunit;

namespace PhotoMash.Tests
{
    public class CommandAndConverterTests
    {
        [Fact]
        public void DirectCommandRunsOnlyWhenItCanAndThenRaisesOnExecuted()
        {
            var canRun = false;
            var runs = new List<object>();
            var executed = 0;
            // The predicate reads canRun through the closure, so changing the local later changes
            // what the command reports.
            var command = new DirectCommand(runs.Add, p => canRun);
            command.OnExecuted += () => executed++;

            // canRun is still false here, so the call must neither record "first" nor raise
            // OnExecuted.
            command.Execute("first");
            canRun = true;
            command.Execute("second");

            // Only the second call ran, so one recorded parameter and one OnExecuted event are
            // expected.
            Assert.Equal(new object[] { "second" }, runs);
            Assert.Equal(1, executed);
            // With no predicate given, the command is expected to report that it can always run.
            Assert.True(new DirectCommand(p => { }).CanExecute(null));
            // A null action is rejected when the command is built, not when it runs.
            Assert.Throws<ArgumentNullException>(() => new DirectCommand(null));
        }

        [Fact]
        public void BooleanToVisibilityShowsOnlyForTrue()
        {
            var converter = new BooleanToVisibilityConverter { TrueValue = Visibility.Visible, FalseValue = Visibility.Collapsed };

            Assert.Equal(Visibility.Visible, converter.Convert(true, null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(false, null, null, null));
            // Null is not a true bool, so it falls to FalseValue like false does.
            Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, null, null));
        }

        [Fact]
        public void CollectionToVisibilityFollowsItemsAndInvert()
        {
            var converter = new CollectionToVisibilityConverter();
            var empty = new List<int>();
            var full = new List<int> { 1 };

            Assert.Equal(Visibility.Visible, converter.Convert(full, null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(empty, null, null, null));
            // The parameter flips the result, and "invert" and "Invert" both count, so the match
            // ignores case.
            Assert.Equal(Visibility.Visible, converter.Convert(empty, null, "invert", null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(full, null, "Invert", null));
            // A collection that is not bound yet counts as empty.
            Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, null, null));
            // An unbound collection counts as empty, so with the parameter it turns visible.
            Assert.Equal(Visibility.Visible, converter.Convert(null, null, "Invert", null));
        }

        [Fact]
        public void ImageBytesBecomeABitmapAndNoBytesNone()
        {
            var converter = new ByteArrayToBitmapImageConverter();

            // Any non-null byte array is expected to come back as a BitmapImage.
            Assert.IsType<BitmapImage>(converter.Convert(new byte[] { 0xFF, 0xD8 }, null, null, null));
            // Null bytes give null rather than an empty bitmap.
            Assert.Null(converter.Convert(null, null, null, null));
        }

        [Fact]
        public void MovesAreShownWithTheirLabel()
        {
            var converter = new MovesDisplayConverter();

            Assert.Equal("Moves: 12", converter.Convert(12, null, null, null));
            // A null count still gets the label, with nothing after it.
            Assert.Equal("Moves: ", converter.Convert(null, null, null, null));
        }
    }
}
