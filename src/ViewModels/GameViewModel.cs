/*
 * Declares an empty view model with no state and no behaviour.
 */
using System.Windows;

namespace PhotoMash.ViewModels
{
    public class GameViewModel
    {
        public GameViewModel()
        {
        }
    }
}
