// Stand-in for MvvmCross (not served on NuGet): ICommand implementations (v6 names, v5 names derive).
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public class MvxCommand : ICommand
    {
        readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Handlers added here are dropped and CanExecute always gives true, unlike MvvmCross,
        /// whose commands raise CanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();
    }

    public class MvxCommand<T> : ICommand
    {
        readonly Action<T> _execute;

        public MvxCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter == null ? default : (T)parameter);
    }
}

namespace MvvmCross.Core.ViewModels
{
    /// <summary>v5 names of the commands.</summary>
    public class MvxCommand : MvvmCross.Commands.MvxCommand
    {
        public MvxCommand(Action execute) : base(execute)
        {
        }
    }

    public class MvxCommand<T> : MvvmCross.Commands.MvxCommand<T>
    {
        public MvxCommand(Action<T> execute) : base(execute)
        {
        }
    }
}
