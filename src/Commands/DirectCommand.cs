using System;
using System.Windows.Input;

namespace PhotoMash.Commands
{
    /// <summary>
    /// An ICommand implementation that raises OnExecuted
    /// after the command has been executed.
    /// </summary>
    public class DirectCommand : ICommand
    {
        private Action<object> ExecuteCommand;
        private Predicate<object> CanExecuteCommand;

        public event Action OnExecuted;

        #region ICommand Members

        /// <summary>
        /// Builds a command with no CanExecute predicate, so it can always run.
        /// </summary>
        public DirectCommand(Action<object> execute)
            : this(execute, null)
        { }

        public DirectCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null action is rejected immediately instead of failing later on Execute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            ExecuteCommand = execute;
            CanExecuteCommand = canExecute;
        }

        /// <summary>
        /// Executes the <see cref="T:PhotoMash.Commands.DirectCommand"/>, passing in the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter to pass to the ExecuteCommand.</param>
        public void Execute(object parameter)
        {
            // Execute checks CanExecute itself, so calling it directly does nothing when the
            // predicate is false. OnExecuted fires only after the action returns without throwing.
            if (CanExecute(parameter))
            {
                ExecuteCommand(parameter);
                Executed();
            }
        }

        /// <summary>
        /// Virtual so subclasses can run their own work after execution.
        /// </summary>
        public virtual void Executed()
        {
            if (OnExecuted != null)
            {
                OnExecuted();
            }
        }

        /// <summary>
        /// Returns whether or not the <see cref="T:PhotoMash.Commands.DirectCommand"/> can execute based on the current state
        /// of the application.
        /// </summary>
        /// <param name="parameter">An optional parameter to pass to the CanExecuteCommand delegate.</param>
        /// <returns>A value indicating whether the <see cref="T:PhotoMash.Commands.DirectCommand"/> can execute.</returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate supplied, the command is always executable.
            return CanExecuteCommand == null || CanExecuteCommand(parameter);
        }

        /// <summary>
        /// This command never raises CanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        #endregion
    }
}
