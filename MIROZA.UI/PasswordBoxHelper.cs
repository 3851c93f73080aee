using System.Windows;
using System.Windows.Controls;

namespace MIROZA.UI
{
    /// <summary>
    /// Attached property that lets a PasswordBox take part in data binding, because
    /// PasswordBox.Password is not a dependency property.
    /// </summary>
    public static class PasswordBoxHelper
    {
        public static readonly DependencyProperty BoundPasswordProperty = 
            DependencyProperty.RegisterAttached(
                "BoundPassword",
                typeof(string),
                typeof(PasswordBoxHelper),
                new PropertyMetadata(string.Empty, OnBoundPasswordChanged)
                );

        public static string GetBoundPassword(DependencyObject d)
        {
            return d.GetValue(BoundPasswordProperty) as string;
        }
        public static void SetBoundPassword(DependencyObject d, string value)
        {
            d.SetValue(BoundPasswordProperty, value);
        }

        /// <summary>
        /// Handles changes to the BoundPassword dependency
        /// property of the helper
        /// </summary>
        /// <param name="d">dependency object being modified</param>
        /// <param name="e">property change arguments</param>
        private static void OnBoundPasswordChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is PasswordBox box)
            {
                // handle binding 
                box.PasswordChanged -= HandlePasswordChanged;

                // The handler was detached just above, so writing box.Password here does not raise
                // PasswordChanged back into this property.
                string newPassword = (string)e.NewValue;

                // another tweak is to only update the password if
                // it is different than box.Password
                if (box.Password != newPassword)
                    box.Password = newPassword;

                // now, look for changes to the password box
                box.PasswordChanged += HandlePasswordChanged;
            }
        }
        

        /// <summary>
        /// Handles the password change event
        /// </summary>
        /// <param name="sender">Passwordbox</param>
        /// <param name="e">not used</param>
        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            var senderBox = (PasswordBox)sender;
            // Copies the typed text to the bound property. The change callback then finds both
            // values equal and leaves the box alone.
            SetBoundPassword(senderBox, senderBox.Password);
        }
    }
}
