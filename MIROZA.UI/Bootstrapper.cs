/*
 * Starts the Caliburn.Micro WPF application and wires every service and view model into one
 * SimpleContainer. The constructor reads command-line switches, then calls Initialize, which has
 * Caliburn run Configure to fill the container. After that, the framework's GetInstance,
 * GetAllInstances and BuildUp requests go straight to the container. OnStartup opens the shell
 * view model as a minimized window. Configure also registers a shared HttpClient, the loaded
 * Config, and a factory that rebuilds the webshop client whenever the configured URL changes.
 */
using Talvano.Webshop.Client.Library.Webshop.Client.V1;
using Caliburn.Micro;
using MIROZA.UI.Services;
using MIROZA.UI.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Talvano.Webshop.Client.Library.Utils;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace MIROZA.UI
{
    public class Bootstrapper : BootstrapperBase
    {
        private readonly SimpleContainer _container = new SimpleContainer();

        public Bootstrapper()
            : base(true)
        {
            // Runs before Initialize, so a console requested by switch already exists when
            // Configure and later code write to Console.
            HandleArgs();
            Initialize();

            // Tells Caliburn's conventions to bind a named PasswordBox through the helper's
            // BoundPassword property. Actions take the box's Password as their parameter and fire
            // by default on PasswordChanged.
            ConventionManager.AddElementConvention<PasswordBox>(
               PasswordBoxHelper.BoundPasswordProperty, "Password", "PasswordChanged");
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // Each key in the dictionary is set by name on the created Window, so a misspelled key
            // does not become a window property.
            DisplayRootViewFor<ShellViewModel>(new Dictionary<string, object>
            {
                { "WindowState", WindowState.Minimized},
                { "WindowStyle", WindowStyle.SingleBorderWindow},
                { "ResizeMode", ResizeMode.CanMinimize},
                { "SizeToContent", SizeToContent.Manual},
                // ShowErrorTable sizes the window from its Height and MaxHeight, so both must be finite.
                { "Height", 600.0 },
                { "MaxHeight", 900.0 },
                { "Title", Assembly.GetExecutingAssembly().GetName().Name},
            });
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            return _container.GetInstance(serviceType, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return _container.GetAllInstances(serviceType);
        }

        protected override void BuildUp(object instance)
        {
            _container.BuildUp(instance);
        }

        protected override void Configure()
        {
            _container
                .Singleton<IEventAggregator, EventAggregator>()
                .Singleton<IWindowManager, WindowManager>()

                .Singleton<IWebshopClient, WebshopClient>()
                .Singleton<IMessageBoxService, MessageBoxService>()
                .Singleton<SettingsService>()
                .Singleton<LocalImageDb>()
                .PerRequest<FileSystemWatcher>()
                .PerRequest<FileSystemPipelineAggregatorService>()

                .Singleton<ImageService>()
                .Singleton<ProductService>()
                .Singleton<AuthService>()
                .Singleton<WebshopGateway>()

                // vms
                .PerRequest<DirectoryMergeViewModel>()
                .Singleton<ShellViewModel>()
                .Singleton<MainViewModel>()
                .Singleton<ConfigViewModel>()
                .Singleton<SettingsViewModel>()
                .Singleton<LoginViewModel>()
                .Singleton<ImageUploadViewModel>()
            ;
            _container.Instance(new HttpClient());
            // Reads the SettingsService singleton already registered above. It then stores the
            // result of LoadConfig, not the Config object itself, as the instance callers receive.
            _container.Instance(new Config(_container.GetInstance<SettingsService>()).LoadConfig());

            // The client is made once the webshop URL is known, and again when it changes.
            WebshopClient client = null;
            // The captured client is reused while its base URL's OriginalString equals
            // ConfigManager.WebshopUrl. For example, if the URL changes from one address to
            // another, the next call builds a new WebshopClient. A client with no base URL yields
            // null and is rebuilt unless the setting is also null.
            _container.Instance<Func<IWebshopClient>>(() =>
            {
                if (client == null || client.HttpManager.GetBaseUrl()?.OriginalString != ConfigManager.WebshopUrl)
                    client = new WebshopClient();
                return client;
            });

            // Each class whose name ends in "ViewModel" (case-sensitive) is also registered per
            // request under its own type, keyed by its type name. These registrations come on top
            // of the singletons registered above.
            Assembly.GetExecutingAssembly()
                .GetTypes()
                .Where(type => type.IsClass && type.Name.EndsWith("ViewModel", StringComparison.InvariantCulture))
                .ToList()
                .ForEach(t => _container.RegisterPerRequest(t, t.Name, t));
        }

        /// <summary>
        /// The argument array includes the executable path as its first entry, so a length of 1
        /// means no switches. Matching lowers each argument, so "--Show-Console" also works.
        /// </summary>
        protected void HandleArgs()
        {
            var args = Environment.GetCommandLineArgs();

            if (args.Length <= 1)
                return;

            foreach (var arg in args)
            {
                if (arg.ToLower() == "--show-console")
                    AllocConsole();
            }
        }

        /// <summary>
        /// Opens a new console window for this process; SetLastError lets a caller read the Win32
        /// error through Marshal.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AllocConsole();
    }
}
