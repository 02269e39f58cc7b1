// Stand-in for the Windows Phone runtime: the page, and the frame that opens it and plays the
// phone's screen, keyboard and touch on the console.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class PhoneApplicationFrame
    {
        public object Content { get; private set; }

        /// <summary>The frame whose page is on the screen, which another screen such as a chooser leaves.</summary>
        internal static PhoneApplicationFrame Current { get; private set; }

        /// <summary>Opens the x:Class of the XAML that the URI names, with the URI's query.</summary>
        public bool Navigate(Uri source)
        {
            XElement root = Xaml.Read(source, out Assembly assembly);
            Type pageType = assembly.GetType((string)root.Attribute(Xaml.X + "Class"), true);
            var page = (PhoneApplicationPage)Activator.CreateInstance(pageType);
            string[] parts = source.OriginalString.Split('?', 2);
            if (parts.Length > 1)
                foreach (string pair in parts[1].Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] keyValue = pair.Split('=', 2);
                    page.NavigationContext.QueryString[Uri.UnescapeDataString(keyValue[0])] =
                        keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : "";
                }
            Content = page;
            Current = this;
            page.OnNavigatedTo(new NavigationEventArgs());
            page.RaiseLoaded();
            Show();
            return true;
        }

        /// <summary>
        /// One action a line from the console: tap NAME, type NAME TEXT, enter NAME. The end of
        /// input leaves the page.
        /// </summary>
        public void Run()
        {
            var page = (PhoneApplicationPage)Content;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 3);
                object element = words.Length > 1 ? page.FindName(words[1]) : null;
                switch (words[0], element)
                {
                    case ("tap", Button button): button.RaiseClick(); break;
                    case ("tap", CheckBox box): box.IsChecked = box.IsChecked != true; break;
                    case ("type", TextBox box): box.Text = words.Length > 2 ? words[2] : ""; break;
                    case ("enter", UIElement target): target.RaiseKeyDown(Key.Enter); break;
                    default:
                        Console.WriteLine("? tap NAME | type NAME TEXT | enter NAME");
                        continue;
                }
                Show();
            }
            page.RaiseUnloaded();
            Console.WriteLine("(the page was left)");
            Show();
        }

        void Show()
        {
            Console.WriteLine("----------------");
            Show((UIElement)Content, null);
        }

        static void Show(UIElement element, string owner)
        {
            if (element is FrameworkElement named && named.Name != null)
                owner = named.Name;
            if (element.Shown != null)
                Console.WriteLine(owner + ": " + element.Shown);
            foreach (UIElement child in element.Inside)
                Show(child, owner);
        }
    }
}

namespace Microsoft.Advertising.Mobile.UI
{
    /// <summary>Stand-in for the ad SDK's control: a blank element that serves no ads.</summary>
    public class AdControl : FrameworkElement
    {
        public string ApplicationId { get; set; }
        public string AdUnitId { get; set; }
        public bool IsAutoRefreshEnabled { get; set; }

        internal override string Shown => "AdControl " + Width + "x" + Height;
    }
}
