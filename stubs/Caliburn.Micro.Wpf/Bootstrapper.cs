// Stand-in for the WPF part of Caliburn.Micro (not served here): the bootstrapper, the window
// manager, the convention registry and the view binding that the program's views rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>
    /// Hooks the application's startup, hands the container's calls to IoC and shows the root view.
    /// </summary>
    public abstract class BootstrapperBase
    {
        private readonly bool _useApplication;

        protected BootstrapperBase(bool useApplication = true)
        {
            _useApplication = useApplication;
        }

        /// <summary>
        /// Only Startup is hooked, and a repeat call runs everything again; Caliburn.Micro also
        /// hooks Exit and unhandled dispatcher exceptions, and initializes once.
        /// </summary>
        public void Initialize()
        {
            PlatformProvider.Current = new WpfPlatformProvider();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
            Configure();
            if (_useApplication && Application.Current != null)
                Application.Current.Startup += OnStartup;
        }

        protected virtual void Configure()
        {
        }

        /// <summary>
        /// Unlike Caliburn.Micro, this does not map IWindowManager to WindowManager, so resolving
        /// it with this default throws.
        /// </summary>
        protected virtual object GetInstance(Type service, string key) => Activator.CreateInstance(service);

        protected virtual IEnumerable<object> GetAllInstances(Type service) => new[] { Activator.CreateInstance(service) };

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected Task DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            return IoC.Get<IWindowManager>().ShowWindowAsync(IoC.GetInstance(typeof(TViewModel), null), null, settings);
        }
    }

    /// <summary>
    /// Runs work on the WPF dispatcher and closes a screen's window.
    /// </summary>
    internal class WpfPlatformProvider : IPlatformProvider
    {
        private static System.Windows.Threading.Dispatcher Dispatcher => Application.Current?.Dispatcher;

        public bool InDesignMode => false;

        public bool PropertyChangeNotificationsOnUIThread => true;

        public void BeginOnUIThread(Action action) => Dispatcher?.BeginInvoke(action);

        public Task OnUIThreadAsync(Func<Task> action) => Dispatcher == null || Dispatcher.CheckAccess() ? action() : Dispatcher.InvokeAsync(action).Task.Unwrap();

        public void OnUIThread(Action action)
        {
            if (Dispatcher == null || Dispatcher.CheckAccess())
                action();
            else
                Dispatcher.Invoke(action);
        }

        public object GetFirstNonGeneratedView(object view) => view;

        /// <summary>
        /// Runs the handler at once; Caliburn.Micro waits until a FrameworkElement view has loaded.
        /// </summary>
        public void ExecuteOnFirstLoad(object view, Action<object> handler) => handler(view);

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler) => handler(view);

        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return _ =>
            {
                foreach (var window in views.OfType<DependencyObject>().Select(Window.GetWindow).Where(w => w != null).Distinct())
                {
                    if (dialogResult != null && window.IsActive)
                        window.DialogResult = dialogResult;
                    window.Close();
                }
                return Task.CompletedTask;
            };
        }
    }
}
