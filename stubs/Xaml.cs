// Stand-in for the Windows Phone runtime: the XAML loading behind Application.LoadComponent.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Component = ";component/";

        /// <summary>The XAML that a URI such as /Assembly;component/Page.xaml?query names, and its assembly.</summary>
        internal static XElement Read(Uri uri, out Assembly assembly)
        {
            string path = uri.OriginalString.Split('?')[0].TrimStart('/');
            int split = path.IndexOf(Component, StringComparison.Ordinal);
            if (split < 0)
                throw new ArgumentException("not a component URI: " + uri.OriginalString);
            assembly = Assembly.Load(path.Substring(0, split));
            string name = path.Substring(split + Component.Length);
            using Stream stream = assembly.GetManifestResourceStream(name)
                ?? throw new IOException("no resource " + name + " in " + assembly.GetName().Name);
            return XDocument.Load(stream).Root;
        }

        internal static void Load(object component, Uri uri)
        {
            XElement root = Read(uri, out Assembly assembly);
            Fill(component, root, (FrameworkElement)component, assembly);
        }

        static object Create(XElement element, FrameworkElement component, Assembly local)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name, local));
            Fill(created, element, component, local);
            return created;
        }

        /// <summary>The default XML namespace is System.Windows.Controls; clr-namespace:X is namespace X.</summary>
        static Type TypeOf(XName name, Assembly local)
        {
            string ns = name.NamespaceName, clr = "System.Windows.Controls";
            Assembly assembly = typeof(Xaml).Assembly;
            if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string[] parts = ns.Substring("clr-namespace:".Length).Split(";assembly=");
                clr = parts[0];
                assembly = parts.Length > 1 ? Assembly.Load(parts[1]) : local;
            }
            else if (ns != Presentation)
                throw new NotSupportedException("XML namespace " + ns);
            // Silverlight's default XAML namespace also covers System.Windows,
            // System.Windows.Shapes and other namespaces. Here only System.Windows.Controls is
            // searched.
            return assembly.GetType(clr + "." + name.LocalName, true);
        }

        static void Fill(object target, XElement element, FrameworkElement component, Assembly local)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                if (attribute.Name == X + "Name")
                    ((FrameworkElement)target).Name = value;
                // Namespace declarations, x:Class and x:Key, and attached properties such as Grid.Row.
                if (attribute.Name.Namespace != XNamespace.None || name.Contains('.'))
                    continue;
                EventInfo handler = type.GetEvent(name);
                PropertyInfo property = type.GetProperty(name);
                if (handler != null)
                {
                    MethodInfo method = component.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, method));
                }
                else if (property != null && value.StartsWith("{Binding ", StringComparison.Ordinal))
                    Bind((FrameworkElement)target, property, value, component);
                // Other markup is the phone's theme ({StaticResource Phone...}); unknown names are layout.
                else if (property != null && !value.StartsWith('{'))
                    property.SetValue(target, property.PropertyType == typeof(object) ? value
                        : Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (XElement child in element.Elements())
            {
                // Every property element other than a .Resources one is dropped, including ones
                // such as Button.Content that Silverlight would set.
                if (child.Name.LocalName.EndsWith(".Resources", StringComparison.Ordinal))
                    foreach (XElement resource in child.Elements())
                        ((FrameworkElement)target).Resources[(string)resource.Attribute(X + "Key")] = Create(resource, component, local);
                else if (child.Name.LocalName.Contains('.'))
                    continue; // layout such as Grid.RowDefinitions
                else if (target is Panel panel)
                    panel.Children.Add((UIElement)Create(child, component, local));
                else
                    ((ContentControl)target).Content = Create(child, component, local);
            }
        }

        /// <summary>{Binding Source={StaticResource key}, Path=P, Mode=TwoWay}</summary>
        static void Bind(FrameworkElement target, PropertyInfo property, string markup, FrameworkElement component)
        {
            Match binding = Regex.Match(markup, @"^\{Binding Source=\{StaticResource (\w+)\}, Path=(\w+)(?:, Mode=(\w+))?\}$");
            if (!binding.Success)
                throw new NotSupportedException(markup);
            object source = component.Resources[binding.Groups[1].Value];
            PropertyInfo path = source.GetType().GetProperty(binding.Groups[2].Value);
            // The target gets the source's value once. Unlike Silverlight, later changes of the
            // source, even with INotifyPropertyChanged, never reach the target.
            property.SetValue(target, path.GetValue(source));
            if (binding.Groups[3].Value == "TwoWay")
                target.WriteBack[property.Name] = value => path.SetValue(source, value);
        }
    }
}
