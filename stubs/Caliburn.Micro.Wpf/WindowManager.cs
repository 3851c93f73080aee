// Stand-in for the WPF part of Caliburn.Micro (not served here): shows a view model in a window.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);

        Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// The context argument is ignored here; Caliburn.Micro uses it to locate the view.
        /// </summary>
        public async Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, settings);
            return window.ShowDialog();
        }

        public async Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, settings);
            if (Application.Current.MainWindow == null || !Application.Current.MainWindow.IsVisible)
                Application.Current.MainWindow = window;
            window.Show();
        }

        private static async Task<Window> CreateWindowAsync(object rootModel, IDictionary<string, object> settings)
        {
            var view = ViewModelBinder.CreateView(rootModel);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            window.DataContext = rootModel;
            if (rootModel is IHaveDisplayName)
                window.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName)));
            if (rootModel is IViewAware aware && !ReferenceEquals(view, window))
                aware.AttachView(window, "Window");

            // A size may be given as an int ({ "Height", 450 }); the window's sizes are doubles.
            foreach (var setting in settings ?? new Dictionary<string, object>())
                window.GetType().GetProperty(setting.Key)?.SetValue(window, setting.Value is int size ? (double)size : setting.Value);

            if (rootModel is IActivate activate)
                await activate.ActivateAsync(CancellationToken.None);
            if (rootModel is IDeactivate deactivate)
                window.Closed += async (_, _) => await deactivate.DeactivateAsync(true, CancellationToken.None);
            return window;
        }
    }
}
