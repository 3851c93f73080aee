/*
 * Wraps WPF's MessageBox behind an interface, so callers that depend on IMessageBoxService can be
 * given another implementation; both overloads default to an OK button and a warning icon.
 */
using System.Windows;

namespace MIROZA.UI.Services
{
    public interface IMessageBoxService
    {
        MessageBoxResult Show(string message, string title, Window owner, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Warning, MessageBoxOptions options = MessageBoxOptions.None);
        MessageBoxResult Show(string message, string title, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Warning, MessageBoxOptions options = MessageBoxOptions.None);
    }
    public class MessageBoxService : IMessageBoxService
    {
        public MessageBoxResult Show(string message, string title, Window owner, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Warning, MessageBoxOptions options = MessageBoxOptions.None)
        {
            // The owner ties the box to that window; MessageBoxResult.None is passed as the
            // default result to WPF.
            return MessageBox.Show(owner, message, title, button, icon, MessageBoxResult.None, options);

        }
        public MessageBoxResult Show(string message, string title, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Warning, MessageBoxOptions options = MessageBoxOptions.None)
        {
            return MessageBox.Show(message, title, button, icon, MessageBoxResult.None, options);

        }
    }
}
