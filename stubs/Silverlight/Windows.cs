// Stand-in for the Silverlight runtime: the application model, a XAML loader, the few elements that
// the page uses, the UI thread's dispatcher and the browser page. Its plug-in entry points
// (Application.Start and Stop, Dispatcher.Run and InvokeShutdown) are called by the host in stubs/Host.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Xml.Linq;

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public FrameworkElement RootVisual { get; set; }

        /// <summary>
        /// Loads a component's XAML from the resource that the locator names:
        /// /Assembly;component/Path.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                XamlLoader.Load(XElement.Load(stream), component, component);
            }
        }

        /// <summary>
        /// The plug-in starts the application once the page has loaded it from the source address.
        /// </summary>
        public void Start(Uri source)
        {
            this.Host.Source = source;
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        public void Stop()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
        }

        internal bool OnUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception);
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public sealed class SilverlightHost
    {
        /// <summary>
        /// The address that the plug-in loaded the application from.
        /// </summary>
        public Uri Source { get; internal set; }
    }

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public sealed class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            this.ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class FrameworkElement
    {
        private readonly Dictionary<PropertyInfo, string> bindings = new Dictionary<PropertyInfo, string>();
        private object dataContext;

        public string Name { get; set; }

        public FrameworkElement Parent { get; internal set; }

        /// <summary>
        /// Inherited from the parent unless set here; setting it refreshes the bindings below.
        /// </summary>
        public object DataContext
        {
            get
            {
                return this.dataContext ?? this.Parent?.DataContext;
            }
            set
            {
                this.dataContext = value;
                this.UpdateBindings();
            }
        }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren => Enumerable.Empty<FrameworkElement>();

        public object FindName(string name)
        {
            return this.Descendants().FirstOrDefault(e => e.Name == name);
        }

        internal IEnumerable<FrameworkElement> Descendants()
        {
            return this.LogicalChildren.SelectMany(c => new[] { c }.Concat(c.Descendants()));
        }

        internal void SetBinding(PropertyInfo property, string path)
        {
            this.bindings[property] = path;
        }

        /// <summary>
        /// Bindings in this stub are one-time: values are copied only when DataContext is set on
        /// this element or an ancestor, and PropertyChanged from the source is not followed, unlike
        /// Silverlight, whose default OneWay binding updates the target on each change.
        /// </summary>
        private void UpdateBindings()
        {
            object source = this.DataContext;
            foreach (KeyValuePair<PropertyInfo, string> binding in this.bindings)
            {
                binding.Key.SetValue(this, source?.GetType().GetProperty(binding.Value).GetValue(source));
            }
            foreach (FrameworkElement child in this.LogicalChildren)
            {
                child.UpdateBindings();
            }
        }
    }

    /// <summary>
    /// Holds its XAML and creates the element anew for each item that it shows.
    /// </summary>
    public sealed class DataTemplate
    {
        internal XElement Content { get; set; }

        internal object Component { get; set; }

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)XamlLoader.Create(this.Content, this.Component);
        }
    }

    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly Dictionary<string, string[]> Namespaces = new Dictionary<string, string[]>
        {
            { "http://schemas.microsoft.com/winfx/2006/xaml/presentation", new[] { "System.Windows.Controls", "System.Windows" } },
            { "http://schemas.telerik.com/2008/xaml/presentation", new[] { "Telerik.Windows.Controls" } },
        };

        internal static object Create(XElement element, object component)
        {
            Type type = Namespaces[element.Name.NamespaceName]
                .Select(ns => typeof(XamlLoader).Assembly.GetType(ns + "." + element.Name.LocalName))
                .First(t => t != null);
            if (type == typeof(DataTemplate))
            {
                return new DataTemplate { Content = element.Elements().Single(), Component = component };
            }
            object target = Activator.CreateInstance(type);
            Load(element, target, component);
            return target;
        }

        /// <summary>
        /// Sets the element's attributes and children on the target; event attributes name methods
        /// of the component whose XAML this is.
        /// </summary>
        internal static void Load(XElement element, object target, object component)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                string value = attribute.Value;
                EventInfo evt = type.GetEvent(name);
                if (attribute.Name.Namespace == X)
                {
                    // x:Class names the component's own class.
                    if (name == "Name")
                    {
                        ((FrameworkElement)target).Name = value;
                    }
                }
                else if (evt != null)
                {
                    evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, component, value));
                }
                else if (value.StartsWith("{Binding "))
                {
                    ((FrameworkElement)target).SetBinding(type.GetProperty(name), value.Substring(9).TrimEnd('}').Trim());
                }
                else
                {
                    // Any value other than {Binding ...} reaches the type converter as plain text,
                    // so markup extensions such as StaticResource are not resolved as
                    // Silverlight's parser would resolve them.
                    PropertyInfo property = type.GetProperty(name);
                    property.SetValue(target, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] propertyElement = child.Name.LocalName.Split('.');
                if (propertyElement.Length == 2)
                {
                    type.GetProperty(propertyElement[1]).SetValue(target, Create(child.Elements().Single(), component));
                }
                else if (target is Panel panel)
                {
                    panel.Children.Add((FrameworkElement)Create(child, component));
                }
                else
                {
                    type.GetProperty("Content").SetValue(target, Create(child, component));
                }
            }
        }
    }
}

namespace System.Windows.Controls
{
    using System.Collections.Generic;

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                if (value is FrameworkElement element)
                {
                    element.Parent = this;
                }
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get
            {
                if (this.Content is FrameworkElement element)
                {
                    yield return element;
                }
            }
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        internal override IEnumerable<FrameworkElement> LogicalChildren => this.Children;
    }

    public class Grid : Panel
    {
    }
}

namespace System.Windows.Threading
{
    using System.Collections.Concurrent;

    /// <summary>
    /// The UI thread's queue of work. An error that escapes a piece of work goes to
    /// Application.UnhandledException; left unhandled, it stops the plug-in.
    /// </summary>
    public sealed class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        /// <summary>
        /// Returns nothing in this stub; Silverlight's BeginInvoke returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action work)
        {
            this.queue.Add(work);
        }

        /// <summary>
        /// Runs on the plug-in's UI thread until InvokeShutdown.
        /// </summary>
        public void Run()
        {
            for (Action work = this.queue.Take(); work != null; work = this.queue.Take())
            {
                try
                {
                    work();
                }
                catch (Exception exception)
                {
                    if (!Application.Current.OnUnhandledException(exception))
                    {
                        throw;
                    }
                }
            }
        }

        public void InvokeShutdown()
        {
            this.queue.Add(null);
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// Stands for the page: it prints each script that it is given.
    /// </summary>
    public sealed class HtmlWindow
    {
        /// <summary>
        /// The script is only printed and null is returned; Silverlight's Eval runs it in the
        /// browser page and returns its result.
        /// </summary>
        public object Eval(string code)
        {
            Console.WriteLine("page: " + code);
            return null;
        }
    }
}

// The pages' usings name these namespaces; nothing in them is used.
namespace System.Windows.Ink
{
    public sealed class StrokeCollection
    {
    }
}

namespace System.Windows.Media.Animation
{
    public sealed class Storyboard
    {
    }
}
