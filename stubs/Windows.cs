// Stand-in for the Windows Phone runtime: the System.Windows types that the sender page uses.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs { }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class UIElement
    {
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Raises KeyDown on this element only. In Silverlight the event bubbles up to the parents,
        /// so a handler on a parent would see it there but never here.
        /// </summary>
        internal void RaiseKeyDown(Key key) => KeyDown?.Invoke(this, new KeyEventArgs(key));

        /// <summary>What the console screen shows of this element, or null.</summary>
        internal virtual string Shown => null;

        internal virtual IEnumerable<UIElement> Inside => Array.Empty<UIElement>();
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>Two-way bindings: how each bound property writes back to its source.</summary>
        internal readonly Dictionary<string, Action<object>> WriteBack = new Dictionary<string, Action<object>>();

        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public event RoutedEventHandler Loaded;
        public event RoutedEventHandler Unloaded;

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
        internal void RaiseUnloaded() => Unloaded?.Invoke(this, new RoutedEventArgs());

        internal void Changed(string property, object value)
        {
            if (WriteBack.TryGetValue(property, out Action<object> write))
                write(value);
        }

        public object FindName(string name)
        {
            if (Name == name)
                return this;
            foreach (UIElement child in Inside)
                if (child is FrameworkElement element && element.FindName(name) is object found)
                    return found;
            return null;
        }
    }

    public class Application
    {
        /// <summary>Builds the XAML resource that the URI names onto the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator) => Xaml.Load(component, resourceLocator);
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    /// <summary>Shown on the console; with OKCancel, one line is the answer: "ok" is OK.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, "", MessageBoxButton.OK);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            if (caption != "")
                Console.WriteLine("== " + caption + " ==");
            Console.WriteLine(messageBoxText);
            if (button == MessageBoxButton.OK)
                return MessageBoxResult.OK;
            Console.WriteLine("ok / cancel?");
            // Any answer but "ok", including the end of input, gives Cancel. On the phone the user
            // taps a button instead.
            return Console.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage { }
}
