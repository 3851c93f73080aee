// Stand-in for the WPF part of Caliburn.Micro (not served here): binds a view's named elements to
// the view model's members of the same name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    /// <summary>
    /// Which dependency property of an element type binds to the view model property of the
    /// element's name.
    /// </summary>
    public static class ConventionManager
    {
        internal static readonly Dictionary<Type, (DependencyProperty Property, string ParameterProperty, string EventName)> Conventions = new()
        {
            [typeof(TextBox)] = (TextBox.TextProperty, "Text", "TextChanged"),
            [typeof(TextBlock)] = (TextBlock.TextProperty, "Text", null),
            [typeof(ItemsControl)] = (ItemsControl.ItemsSourceProperty, "DataContext", null),
            [typeof(ContentControl)] = (ContentControl.ContentProperty, "DataContext", null),
        };

        public static void AddElementConvention<T>(DependencyProperty bindableProperty, string parameterProperty, string eventName)
        {
            Conventions[typeof(T)] = (bindableProperty, parameterProperty, eventName);
        }
    }

    internal static class ViewModelBinder
    {
        private static readonly ConditionalWeakTable<object, UIElement> Views = new();

        /// <summary>
        /// Finds XView beside XViewModel, creates it, sets its DataContext and binds it.
        /// </summary>
        public static UIElement CreateView(object model)
        {
            if (Views.TryGetValue(model, out var existing))
                return existing;
            var modelType = model.GetType();
            var viewName = modelType.FullName.Replace("ViewModel", "View");
            // A missing view type throws here, whereas Caliburn.Micro's ViewLocator returns a
            // TextBlock saying that no view was found for the model.
            var viewType = modelType.Assembly.GetType(viewName)
                ?? throw new InvalidOperationException($"No view {viewName} for {modelType.FullName}.");
            var view = (UIElement)Activator.CreateInstance(viewType);
            if (view is FrameworkElement element)
            {
                element.DataContext = model;
                Bind(model, element);
            }
            if (model is IViewAware aware)
                aware.AttachView(view);
            Views.AddOrUpdate(model, view);
            return view;
        }

        private static IEnumerable<FrameworkElement> NamedElements(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                if (child is FrameworkElement element && !string.IsNullOrEmpty(element.Name))
                    yield return element;
                foreach (var nested in NamedElements(child))
                    yield return nested;
            }
        }

        private static void Bind(object model, FrameworkElement view)
        {
            var type = model.GetType();
            foreach (var element in NamedElements(view))
            {
                var method = type.GetMethods().FirstOrDefault(m => m.Name.Equals(element.Name, StringComparison.OrdinalIgnoreCase) && !m.IsSpecialName);
                if (element is ButtonBase button && method != null)
                {
                    button.Click += async (_, _) => await Invoke(model, method);
                    var guard = type.GetProperty("Can" + method.Name);
                    if (guard != null)
                        button.SetBinding(UIElement.IsEnabledProperty, new Binding(guard.Name));
                    continue;
                }

                var property = type.GetProperty(element.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                var convention = ConventionManager.Conventions.Where(c => c.Key.IsInstanceOfType(element))
                    .OrderByDescending(c => Depth(c.Key)).Select(c => c.Value).FirstOrDefault();
                if (property == null || convention.Property == null)
                    continue;
                var binding = new Binding(property.Name)
                {
                    Mode = property.CanWrite && convention.EventName != null ? BindingMode.TwoWay : BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                };
                if (convention.Property == ContentControl.ContentProperty)
                    binding.Converter = new ModelToViewConverter();
                element.SetBinding(convention.Property, binding);
            }
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (; type != null; type = type.BaseType)
                depth++;
            return depth;
        }

        private static async Task Invoke(object model, MethodInfo method)
        {
            // Parameters without a default get null here; Caliburn.Micro instead fills the
            // parameters of convention-bound actions from named elements or special values through
            // its MessageBinder.
            var args = method.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            if (method.Invoke(model, args) is Task task)
                await task;
        }

        /// <summary>
        /// Shows a screen held in a ContentControl (ActiveItem) through its own bound view.
        /// </summary>
        private class ModelToViewConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                value == null || value is UIElement || value is string ? value : CreateView(value);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }
    }
}
