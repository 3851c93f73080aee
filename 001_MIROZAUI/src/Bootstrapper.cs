using Caliburn.Micro;
using MIROZA.UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Talvano.Webshop.Client;
using MIROZA.Services;
using Microsoft.Extensions.DependencyInjection;

namespace MIROZA.UI
{
    /// <summary>
    /// Caliburn.Micro bootstrapper that takes every view model and service from
    /// Program.ServiceProvider instead of its own container.
    /// </summary>
    public class Bootstrapper : BootstrapperBase
    {
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<ShellViewModel>();
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            // Throws when the provider has no registration, so every view model that gets shown
            // must be registered there.
            return Program.ServiceProvider.GetService(serviceType) ?? throw new InvalidOperationException();
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return Program.ServiceProvider
                .GetServices(serviceType)
                ?? Enumerable.Empty<object>();
        }

        protected override void BuildUp(object instance)
        {
            // Resolves services for the instance's type, but injects nothing into the instance
            // itself.
            Program.ServiceProvider.GetServices(instance.GetType());
        }

        protected override void Configure()
        {
            return;
        }
    }
}
