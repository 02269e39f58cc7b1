// Stand-in for the Windows Phone runtime: the controls of SenderPage.xaml, as the console shows them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement> { }

    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; } = new UIElementCollection();

        internal override IEnumerable<UIElement> Inside => Children;
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> Inside => Content is UIElement element ? new[] { element } : base.Inside;
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";

        internal override string Shown => Text;
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
        public InputScope InputScope { get; set; }

        internal override string Shown => Text;
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());

        internal override string Shown => "(" + Content + ")";
    }

    /// <summary>
    /// Unlike Silverlight's CheckBox, this stub has no Checked, Unchecked or Click events. A tap
    /// only sets IsChecked, whose setter passes the value to any two-way binding.
    /// </summary>
    public class CheckBox : ContentControl
    {
        bool? isChecked = false;

        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                Changed(nameof(IsChecked), value);
            }
        }

        internal override string Shown => (IsChecked == true ? "[x] " : "[ ] ") + Content;
    }
}

namespace System.Windows.Input
{
    public enum Key { None, Enter }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key) => Key = key;

        public Key Key { get; }
    }

    public enum InputScopeNameValue { EmailSmtpAddress, TelephoneNumber }

    public class InputScopeName
    {
        public InputScopeNameValue NameValue { get; set; }
    }

    public class InputScope
    {
        public List<InputScopeName> Names { get; } = new List<InputScopeName>();
    }
}
