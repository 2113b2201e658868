/*
 * Runs a photo puzzle page where the player swaps tiles back into place. The chosen photo is
 * rendered to a bitmap and cut into a grid of rectangles, each painting one slice through an
 * offset ImageBrush. The rectangles are dealt onto a canvas, either shuffled or at saved
 * positions. Navigation supplies the orientation before Loaded starts the game, and StartGame
 * always calls EndGame first, so the board, storyboards, counters and preview state begin empty. A
 * tap selects a tile and marks its neighbours; a tap on a marked neighbour animates a swap, and
 * its completion counts the move and checks for a win. Leaving an unsolved board saves its state
 * to the shared settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using PhotoMash.Extensions;
using PhotoMash.Models;
using PhotoMash.Storage;
using Microsoft.Advertising.Mobile.UI;

namespace PhotoMash
{
    public partial class GamePage : PhoneApplicationPage
    {
        /// <summary>
        /// Ticks once a second while a game runs and adds one to the elapsed seconds. StartGame
        /// starts it; EndGame and a win stop it.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        /// <summary>
        /// Tile size in pixels, set in GetSegments. HighlightPossibleMoves uses it as the step
        /// between neighbouring tiles.
        /// </summary>
        private int segmentWidth;
        private int segmentHeight;
        /// <summary>
        /// Start offset in milliseconds for the next tile's entry storyboard. It grows by 40 per
        /// tile and is reset to 0 in EndGame.
        /// </summary>
        private int animationDelay;
        /// <summary>
        /// The first tile tapped in a pending swap, or null when no tile is selected.
        /// </summary>
        private Rectangle selectedRectangle;
        private enum Direction
        {
            Vertical = 1,
            Horizontal
        }; 
        /// <summary>
        /// Tiles that may swap with selectedRectangle, mapped to the axis of the swap.
        /// HighlightPossibleMoves fills it and the tap, completion and EndGame paths clear it.
        /// </summary>
        private Dictionary<Rectangle, Direction> possibleTargets; 
        private bool isPreviewing;
        /// <summary>
        /// Set to false after a win, so TogglePreview cannot leave the preview. EndGame sets it
        /// back to true.
        /// </summary>
        private bool canExitPreview = true;
        public int moves;
        private int seconds;
        private Difficulty difficulty;
        /// <summary>
        /// Rendered copy of the photo. Every tile's brush, the win thumbnail and the saved image
        /// all come from it.
        /// </summary>
        private WriteableBitmap newBitmapImage;
        private PageOrientation orientation;

        public GamePage()
        {
            InitializeComponent();
            // Binds the page to the shared view model, whose Settings the game reads and writes
            // throughout.
            DataContext = App.ViewModel;

            AdControl.TestMode = false;
            possibleTargets = new Dictionary<Rectangle, Direction>();
            Loaded+=GamePage_Loaded;
            timer.Tick+=timer_Tick;
        }

        /// <summary>
        /// Runs before Loaded, so orientation is set before GetSegmentCount uses it to pick the
        /// grid. The "orientation" query value must be present and parse as an enum name, or this
        /// throws.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            var orientationName = NavigationContext.QueryString["orientation"];
            orientation = (PageOrientation)Enum.Parse(typeof(PageOrientation), orientationName, true);
            // The same name is applied to both the current and the supported orientations, so the
            // page stays in the orientation the game was started with.
            SetValue(OrientationProperty, orientation);
            SupportedOrientations = (SupportedPageOrientation)Enum.Parse(typeof(SupportedPageOrientation), orientation.ToString(), true);
            
            base.OnNavigatedTo(e);
        }

        private void GamePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Shuffle again while the fresh board already counts as solved. The first pass may
            // restore a saved game, but StartGame always clears GameInProgress, so any later pass
            // deals a new random layout. A start that fails leaves no tiles, which ends the loop.
            do
            {
                StartGame();
            } while(LayoutCanvas.Children.Count > 0 && HasWon());

            // Ad errors are routed to a handler with an empty body.
            AdControl.AdControlError += AdControl_AdControlError;
        }

        private void AdControl_AdControlError(object sender, Microsoft.Advertising.Mobile.UI.ErrorEventArgs e)
        {
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The count lives in the field so a saved game can resume from it, and a win can
            // record it.
            seconds++;
            UpdateTime();
        }

        private void UpdateTime()
        {
            var timespan = TimeSpan.FromSeconds(seconds);
            // The fields are not zero-padded, so 65 seconds shows as "TIME: 0:1:5".
            TimeTitle.Text = String.Format("TIME: {0}:{1}:{2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
        }

        private void StartGame()
        {
            try
            {
                // Clears any previous board first; EndGame also zeroes moves and seconds, which a
                // restored game then overwrites.
                EndGame();
                var settings = App.ViewModel.Settings;
                if (settings.GameInProgress)
                {
                    moves = settings.Moves;
                    UpdateMoves();

                    seconds = settings.Seconds;
                    UpdateTime();
                }
              
                // Must run before the tiles are built, because it also sets the difficulty field
                // that the high score and the saved game use.
                var segmentCount = GetSegmentCount(App.ViewModel.Settings);
                // The field is cleared before the new render, so a failed render leaves it null
                // rather than holding the previous photo.
                newBitmapImage = null;
                newBitmapImage = GetGameBoardBackground();
                if (newBitmapImage == null)
                {
                    // The photo could not be read, and the player has already been sent back.
                    return;
                }

                // Tiles are created in column-major order, each carrying its home position in Tag.
                var segments = GetSegments(segmentCount);
                if (settings.GameInProgress)
                {
                    // A restored game places each tile at the saved point whose key matches its
                    // Tag.
                    PlaceSegments(segments, settings.Positions);
                }
                else
                {
                    RandomizeSegments(segmentCount, segments);
                }

                // AddTileAnimation stored one storyboard per tile, each with its own BeginTime.
                // Starting them together makes the tiles arrive one after another, 40 ms apart.
                foreach (var sb in LayoutCanvas.Resources.Values.OfType<Storyboard>())
                    sb.Begin();

                timer.Start();
                LayoutCanvas.UpdateLayout();
            }
            catch (Exception)
            {
                MessageBox.Show("There has been a problem continuing the current game. Please try again or select a new game.", "Error!", MessageBoxButton.OK);
                App.ViewModel.Settings.GameInProgress = false;
                // Navigation is queued on the dispatcher rather than called inside the handler,
                // which can run during Loaded.
                Dispatcher.BeginInvoke(()=>NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative)));
            }
            finally
            {
                // Runs on success and on failure, so a saved game is restored at most once.
                // OnNavigatingFrom decides afresh whether to save again.
                App.ViewModel.Settings.GameInProgress = false;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if a tile's Tag has no entry in the saved positions.
        /// StartGame's catch reports that as a failed resume.
        /// </summary>
        private void PlaceSegments(List<Rectangle> segments, Dictionary<string, Point> positions)
        {
            foreach (var segment in segments)
            {
                Point position = positions[(string)segment.Tag];
                PlaceSegment(segment, position.X, position.Y);
            }
        }

        /// <summary>
        /// Returns the grid size for the current orientation and stores the difficulty as a side
        /// effect.
        /// </summary>
        private SegmentCount GetSegmentCount(Settings settings)
        {
            // The ?? binds tighter than ?:, so the "Medium" fallback applies only to a new game
            // whose Difficulty setting is null.
            var difficultyName = settings.GameInProgress ? 
                settings.InProgressGameDifficulty : 
                settings.Difficulty ?? "Medium";

            difficulty = App.ViewModel.Difficulties[difficultyName];

            return difficulty.Segments[orientation];
        }

        /// <summary>
        /// Consumes the segments list. Each grid cell, column by column, takes a random remaining
        /// tile and removes it, so every tile is placed exactly once.
        /// </summary>
        private void RandomizeSegments(SegmentCount segmentCount, List<Rectangle> segments)
        {
            var random = new System.Random();
            for (double i = 0; i < segmentCount.HorizontalSegments; i++)
            {
                for (double j = 0; j < segmentCount.VerticalSegments; j++)
                {
                    int index = random.Next(0, segments.Count);
                    var rect = segments[index];
                    segments.RemoveAt(index);

                    // Cell origins use floating-point division of the bitmap size. For example, a
                    // 480-pixel width with 4 columns puts column 2 at 240.
                    var leftPosition = ((double)newBitmapImage.PixelWidth / segmentCount.HorizontalSegments) * i;
                    var topPosition = ((double)newBitmapImage.PixelHeight / segmentCount.VerticalSegments) * j;

                    PlaceSegment(rect, leftPosition, topPosition);
                }
            }
        }

        /// <summary>
        /// Each tile starts invisible; its entry storyboard fades it in. The CompositeTransform and
        /// PlaneProjection give the storyboard's SkewX and SkewY property paths an object to
        /// animate.
        /// </summary>
        private void PlaceSegment(Rectangle rect, double leftPosition, double topPosition)
        {
            rect.SetValue(Canvas.LeftProperty, leftPosition);
            rect.SetValue(Canvas.TopProperty, topPosition);
            rect.Opacity = 0;
            rect.RenderTransformOrigin = new Point(0.5, 0.5);
            rect.Projection = new PlaneProjection();
            rect.RenderTransform = new CompositeTransform();
            // The tile is on the canvas before its storyboard is registered, and the storyboard
            // targets it by Name.
            LayoutCanvas.Children.Add(rect);
            AddTileAnimation(rect);
        }

        /// <summary>
        /// Each rectangle shows one slice of the bitmap. For example, at 480 by 629 pixels with a 4
        /// by 4 grid, tile (2,1) is 120 by 157 and its brush shifts the image by (-240,-157). Its
        /// home position is then (240,157).
        /// </summary>
        private List<Rectangle> GetSegments(SegmentCount segmentCount)
        {
            var segments = new List<Rectangle>();
            for (double i = 0; i < segmentCount.HorizontalSegments; i++)
            {
                for (double j = 0; j < segmentCount.VerticalSegments; j++)
                {
                    // Stored as int, so any remainder pixels at the right and bottom edges belong
                    // to no tile.
                    segmentWidth = newBitmapImage.PixelWidth / segmentCount.HorizontalSegments;
                    segmentHeight = newBitmapImage.PixelHeight / segmentCount.VerticalSegments;

                    var translate = new TranslateTransform();
                    translate.X = -(segmentWidth * i);
                    translate.Y = -(segmentHeight * j);

                    var brush = new ImageBrush
                    {
                        ImageSource = newBitmapImage,
                        Stretch = Stretch.None,
                        Transform = translate,
                        AlignmentX = AlignmentX.Left,
                        AlignmentY = AlignmentY.Top
                    };

                    // Name concatenates the column and row digits, such as "21". It also forms the
                    // storyboard key "sb21" in AddTileAnimation, and ResourceDictionary.Add throws
                    // on a duplicate key.
                    var rec = new Rectangle
                    {
                        Name = (i).ToString() + (j).ToString(),
                        Height = segmentHeight,
                        Width = segmentWidth,
                        Fill = brush,
                        Stroke = new SolidColorBrush(Colors.Black),
                        StrokeThickness = .5,

                    };

                    rec.MouseLeftButtonUp +=new MouseButtonEventHandler(rect_MouseLeftButtonUp);

                    // The home position as "x,y". HasWon compares against it, and it serves as the
                    // key for saved positions.
                    rec.Tag = String.Format("{0},{1}", (-translate.X), (-translate.Y));
                    segments.Add(rec);
                }
            }
            return segments;
        }

        private void EndGame()
        {
            // Clears the tiles, the neighbour targets, the entry storyboards and their delay, the
            // preview state and the counters, so StartGame always begins from an empty board.
            possibleTargets.Clear();
            LayoutCanvas.Children.Clear();
            var storyboardKeys = new List<string>();
            // Keys are collected first and removed in a second loop, so the dictionary is not
            // changed while it is being enumerated.
            foreach (var resource in LayoutCanvas.Resources)
            {
                if (LayoutCanvas.Resources[resource.Key] is Storyboard)
                {
                    storyboardKeys.Add((string)resource.Key);
                }
            }

            foreach (var skey in storyboardKeys)
            {
                LayoutCanvas.Resources.Remove(skey);
            }
            animationDelay = 0;

            canExitPreview = true;
            // Leaves the preview state that a win left locked, now that canExitPreview allows it.
            if (isPreviewing)
            {
                TogglePreview();
            }
            timer.Stop();
            moves = 0;
            UpdateMoves();
            seconds = 0;
            UpdateTime();
        }

        /// <summary>
        /// Builds one 250 ms entry storyboard for the tile. The tile slides from Left -200 to its
        /// placed Left, unskews from 17 and -9 degrees to 0, and fades from 0 to 1. Its BeginTime
        /// is 40 ms later than the previous tile's, so with 16 tiles the last starts at 600 ms and
        /// ends at 850 ms.
        /// </summary>
        private void AddTileAnimation(Rectangle rect)
        {   
            var animationDuration = 250;

            #region xAxis Translation animation
            var xAxisAnimation = new DoubleAnimationUsingKeyFrames();
            xAxisAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0)), Value = -200 });
            // The end value is read now, so PlaceSegment must set Canvas.Left before calling this
            // method.
            xAxisAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(animationDuration)), Value = (double)rect.GetValue(Canvas.LeftProperty) });
            Storyboard.SetTargetProperty(xAxisAnimation, new PropertyPath("(Canvas.Left)"));
            Storyboard.SetTargetName(xAxisAnimation, rect.Name);
            #endregion

            #region SkewX Animation
            var xSkewAnimation = new DoubleAnimationUsingKeyFrames();
            xSkewAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0)), Value = 17 });
            xSkewAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(animationDuration)), Value = 0 });
            Storyboard.SetTargetProperty(xSkewAnimation, new PropertyPath("(UIElement.RenderTransform).(CompositeTransform.SkewX)"));
            Storyboard.SetTargetName(xSkewAnimation, rect.Name);
            #endregion

            #region SkewY Animation

            var ySkewAnimation = new DoubleAnimationUsingKeyFrames();
            ySkewAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0)), Value = -9 });
            ySkewAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(animationDuration)), Value = 0 });
            Storyboard.SetTargetProperty(ySkewAnimation, new PropertyPath("(UIElement.RenderTransform).(CompositeTransform.SkewY)"));
            Storyboard.SetTargetName(ySkewAnimation, rect.Name);
            #endregion

            #region Opacity Animation
            var opacityAnimation = new DoubleAnimationUsingKeyFrames();
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0)), Value =0 });
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(animationDuration)), Value = 1 });
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("(UIElement.Opacity)"));
            Storyboard.SetTargetName(opacityAnimation, rect.Name);
            #endregion


            var sb = new Storyboard();
            sb.BeginTime = TimeSpan.FromMilliseconds(animationDelay);
            sb.Children.Add(xAxisAnimation);
            sb.Children.Add(xSkewAnimation);
            sb.Children.Add(ySkewAnimation);
            sb.Children.Add(opacityAnimation);
            animationDelay += 40;
            LayoutCanvas.Resources.Add("sb" + rect.Name, sb);
        }

        /// <summary>
        /// Handles taps as a small state machine. With no selection, the tapped tile is selected.
        /// Tapping it again deselects it. Tapping a tile that is not a neighbour reselects, and
        /// tapping a neighbour starts the swap.
        /// </summary>
        private void rect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var rect = sender as Rectangle;
            if (selectedRectangle == null)
            {
                selectedRectangle = rect;
                HighlightPossibleMoves(rect);
                return;
            }

            if (rect.Equals(selectedRectangle))
            {
                selectedRectangle = null;
                possibleTargets.Clear();
                // The selected tile is never dimmed, so restoring full opacity on all tiles undoes
                // the neighbour highlight.
                rect.Opacity = 1;
                foreach (var r in LayoutCanvas.Children.OfType<Rectangle>())
                    r.Opacity = 1;
                return;
            }

            if(!rect.Equals(selectedRectangle) && !possibleTargets.ContainsKey(rect))
            {
                possibleTargets.Clear();
                rect.Opacity = 1;
                foreach (var r in LayoutCanvas.Children.OfType<Rectangle>())
                    r.Opacity = 1;
                selectedRectangle = rect;
                HighlightPossibleMoves(rect);
                return;
            }

            if(possibleTargets.ContainsKey(rect))
            {
                var direction = possibleTargets[rect];

                // Taps are blocked until sb_Completed restores hit testing, so no second swap can
                // start mid-animation.
                foreach (var r in LayoutCanvas.Children.OfType<Rectangle>())
                    r.IsHitTestVisible = false;

                /***STORYBOARD***/
                if (direction == Direction.Horizontal)
                {
                    // Both From and To values are read before the storyboard begins, so each tile
                    // moves to where the other one started.
                    var animationOne = new DoubleAnimation();
                    animationOne.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                    animationOne.From = (double)selectedRectangle.GetValue(Canvas.LeftProperty);
                    animationOne.To = (double)rect.GetValue(Canvas.LeftProperty);

                    var animationTwo = new DoubleAnimation();
                    animationTwo.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                    animationTwo.From = (double)rect.GetValue(Canvas.LeftProperty);
                    animationTwo.To = (double)selectedRectangle.GetValue(Canvas.LeftProperty);

                    var sb = new Storyboard();
                    sb.Children.Add(animationOne);
                    sb.Children.Add(animationTwo);
                    Storyboard.SetTarget(animationOne, selectedRectangle);
                    Storyboard.SetTargetProperty(animationOne, new PropertyPath("(Canvas.Left)"));

                    Storyboard.SetTarget(animationTwo, rect);
                    Storyboard.SetTargetProperty(animationTwo, new PropertyPath("(Canvas.Left)"));
                    sb.Completed+=new System.EventHandler(sb_Completed);
                    sb.Begin();
                    return;
                }

                // Reached only for Direction.Vertical. It does the same exchange as the horizontal
                // branch, but on Canvas.Top.
                var verticalAnimationOne = new DoubleAnimation();
                verticalAnimationOne.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                verticalAnimationOne.From = (double)selectedRectangle.GetValue(Canvas.TopProperty);
                verticalAnimationOne.To = (double)rect.GetValue(Canvas.TopProperty);

                var verticalAnimationTwo = new DoubleAnimation();
                verticalAnimationTwo.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                verticalAnimationTwo.From = (double)rect.GetValue(Canvas.TopProperty);
                verticalAnimationTwo.To = (double)selectedRectangle.GetValue(Canvas.TopProperty);

                var verticalsb = new Storyboard();
                verticalsb.Children.Add(verticalAnimationOne);
                verticalsb.Children.Add(verticalAnimationTwo);
                Storyboard.SetTarget(verticalAnimationOne, selectedRectangle);
                Storyboard.SetTargetProperty(verticalAnimationOne, new PropertyPath("(Canvas.Top)"));

                Storyboard.SetTarget(verticalAnimationTwo, rect);
                Storyboard.SetTargetProperty(verticalAnimationTwo, new PropertyPath("(Canvas.Top)"));

                verticalsb.Completed += new System.EventHandler(sb_Completed);
                verticalsb.Begin();
            }

        }

        /// <summary>
        /// Marks the tiles one tile width to the left or right at the same top, and one tile height
        /// above or below at the same left. For example, a tile at (120,0) with 120-pixel tiles
        /// pairs horizontally with tiles at left 0 or 240 and top 0. Edge tiles get fewer targets.
        /// The dictionary must be empty on entry, or Add can throw on a key already present.
        /// </summary>
        private void HighlightPossibleMoves(Rectangle rect)
        {
            var leftProperty = (double)rect.GetValue(Canvas.LeftProperty);
            var topProperty = (double)rect.GetValue(Canvas.TopProperty);

            foreach (var targetRect in LayoutCanvas.Children.OfType<Rectangle>())
            {
                var lp = (double)targetRect.GetValue(Canvas.LeftProperty);
                var tp = (double)targetRect.GetValue(Canvas.TopProperty);

                if (lp.IsCloseTo(leftProperty - segmentWidth) || lp.IsCloseTo(leftProperty + segmentWidth))
                {
                    if (tp.IsCloseTo(topProperty))
                    {
                        targetRect.Opacity = .4;
                        possibleTargets.Add(targetRect, Direction.Horizontal);
                    }
                }

                if (tp.IsCloseTo(topProperty - segmentHeight) || tp.IsCloseTo(topProperty + segmentHeight))
                {
                    if (lp.IsCloseTo(leftProperty))
                    {
                        targetRect.Opacity = .4;
                        possibleTargets.Add(targetRect, Direction.Vertical);
                    }
                }
                
            }
        }

        /// <summary>
        /// Runs once per swap. It resets the selection, dimming and hit testing before counting the
        /// move, and then checks for a win.
        /// </summary>
        private void sb_Completed(object sender, EventArgs e)
        {
            selectedRectangle = null;
            possibleTargets.Clear();
            foreach (var r in LayoutCanvas.Children.OfType<Rectangle>())
            {
                r.Opacity = 1;
                r.IsHitTestVisible = true;
            }

            moves++;
            UpdateMoves();

            if (HasWon())
            {
                timer.Stop();
                // Locking the preview before showing it keeps the solved photo on screen until
                // EndGame unlocks it.
                canExitPreview = false;

                TogglePreview();
                byte[] imageBytes = null;
                using (var ms = new MemoryStream())
                {
                    // Stores a 100 by 100 thumbnail at JPEG quality 80 for the high-score entry.
                    newBitmapImage.SaveJpeg(ms, 100, 100, 0, 80);
                    imageBytes = ms.ToArray();
                }

                App.ViewModel.Settings.HighScores.Add(new HighScore
                 {
                     Date = DateTime.Now,
                     Moves = moves,
                     Seconds = seconds,
                     Difficulty = difficulty,
                     GameBoardImageBytes = imageBytes
                 });

                MessageBox.Show("Congratulations!", "Game Board Completed", MessageBoxButton.OK);
            }
        }

        private void UpdateMoves()
        {
            ScoreTitle.Text = String.Format("MOVES: {0}", moves);
        }

        /// <summary>
        /// Sizes the hidden preview image for the orientation, 80 pixels shorter when IsTrial is
        /// true. It then renders the preview into a bitmap, so the puzzle's pixel size equals that
        /// box, for example 480 by 629 in portrait.
        /// </summary>
        private WriteableBitmap GetGameBoardBackground()
        {
            LayoutCanvas.Background = new SolidColorBrush(Colors.Transparent);
            if (orientation == PageOrientation.Landscape)
            {
                imgPreview.Width = 728;
                imgPreview.Height = App.ViewModel.IsTrial ? 301 : 381;
            }
            else
            {
                imgPreview.Width = 480;
                imgPreview.Height = App.ViewModel.IsTrial ? 549 : 629;
            }

            try
            {
                imgPreview.Source = App.ViewModel.RetrieveImage();
            }
            catch
            {
                MessageBox.Show("There has been a problem continuing the current game. Please try again or select a new game.", "Error!", MessageBoxButton.OK);
                App.ViewModel.Settings.GameInProgress = false;
                Dispatcher.BeginInvoke(() => NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative)));
                return null;
            }
            // Layout is forced so the new source and size are applied before rendering. The image
            // is made opaque only for the capture and hidden again afterwards.
            imgPreview.UpdateLayout();
            imgPreview.Opacity = 1;
            var newBitmapImage = new WriteableBitmap(imgPreview, null);
            imgPreview.Opacity = 0;
            return newBitmapImage;
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            TogglePreview();
        }

        /// <summary>
        /// Enters the preview from any state, but leaves it only while canExitPreview is true.
        /// </summary>
        private void TogglePreview()
        {
            if (isPreviewing && canExitPreview)
            {
                VisualStateManager.GoToState(this, "GameBoard", true);
                isPreviewing = false;
            }
            else if (!isPreviewing)
            {
                VisualStateManager.GoToState(this, "Preview", true);
                isPreviewing = true;
            }
        }

        private void imgPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TogglePreview();
        }

        /// <summary>
        /// Succeeds only when every tile's Canvas position matches the coordinates in its Tag. An
        /// empty canvas returns true.
        /// </summary>
        private bool HasWon()
        {
            foreach (var r in LayoutCanvas.Children.OfType<Rectangle>())
            {
                string[] coords = ((string)r.Tag).Split(',');
                var doubles = coords.Select(p => double.Parse(p)).ToArray();

                if (!((double)r.GetValue(Canvas.LeftProperty)).IsCloseTo(doubles[0]) || !((double)r.GetValue(Canvas.TopProperty)).IsCloseTo(doubles[1]))
                {
                    return false;
                }
            }
            return true;
        }

        private void btnRemash_Click(object sender, EventArgs e)
        {
            // A solved board is remashed without asking for confirmation.
            if (HasWon() || MessageBox.Show("Are you sure? Remashing will restart the current game.",  "Confirm Remash", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                StartGame();    
            }
            
        }

        /// <summary>
        /// An unsolved board is saved for resuming. This includes the photo as a full-size JPEG at
        /// quality 100, the difficulty name, the counters and each tile's position keyed by Tag. A
        /// solved or empty board clears GameInProgress instead.
        /// </summary>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            var settings = App.ViewModel.Settings;
            settings.GameInProgress = !HasWon();
            if (settings.GameInProgress)
            {
                using (var stream = new MemoryStream())
                {
                    newBitmapImage.SaveJpeg(stream, newBitmapImage.PixelWidth,
                        newBitmapImage.PixelHeight, 0, 100);
                    settings.Image = stream.ToArray();
                }
                settings.InProgressGameDifficulty = difficulty.Name;
                settings.Moves = moves;
                settings.Seconds = seconds;

                var positions = new Dictionary<string, Point>();
                foreach(var segment in LayoutCanvas.Children.OfType<Rectangle>())
                {
                    var point = new Point
                                    {
                                        X = (double)segment.GetValue(Canvas.LeftProperty),
                                        Y = (double)segment.GetValue(Canvas.TopProperty)
                                    };
                    positions.Add((string)segment.Tag, point);
                }
                // PlaceSegments later looks positions up by the same Tag strings.
                settings.Positions = positions;
            }
            base.OnNavigatingFrom(e);
        }
    }
}
