// Stand-in for the Silverlight runtime: the application object, what the browser plug-in does for it
// (startup, the dispatcher, the plug-in size and full screen) and XAML loading. No layout, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;

namespace System.Windows
{
    /// <summary>
    /// Imitates the Silverlight application object, plug-in host and dispatcher. The plug-in keeps
    /// its UI loop running, but here nothing runs until a Raise method calls Dispatcher.Run. Run
    /// works on the calling thread and returns once the queue is empty and no download is pending.
    /// XAML is read from manifest resources and applied by reflection.
    /// </summary>
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
        public StartupEventArgs(IDictionary<string, string> initParams)
        {
            InitParams = initParams;
        }

        public IDictionary<string, string> InitParams { get; private set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// What the plug-in does once the application is created: Startup runs on the dispatcher with the
        /// init parameters, and the dispatcher runs until nothing is pending.
        /// </summary>
        public void RaiseStartup(IDictionary<string, string> initParams)
        {
            // This method has no counterpart in Silverlight, where the plug-in raises Startup
            // itself.
            Deployment.Current.Dispatcher.Run(() => Startup?.Invoke(this, new StartupEventArgs(initParams)));
        }

        internal bool RaiseUnhandledException(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(e, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Only attributes, property elements, content, x:Name and x:Key are understood. Attribute
        /// values are converted from text, so a markup extension such as {StaticResource ...} is
        /// not resolved as Silverlight's parser would resolve it.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>
        /// The entry of the zip that uriResource names, or null when the zip has no such entry.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            using (var zip = new ZipArchive(zipPackageStreamResourceInfo.Stream, ZipArchiveMode.Read, true))
            {
                ZipArchiveEntry entry = zip.GetEntry(uriResource.OriginalString);
                if (entry == null)
                {
                    return null;
                }
                var copy = new MemoryStream();
                using (Stream stream = entry.Open())
                {
                    stream.CopyTo(copy);
                }
                copy.Position = 0;
                return new StreamResourceInfo(copy, null);
            }
        }
    }

    public class Deployment
    {
        static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public static class MessageBox
    {
        /// <summary>
        /// The browser's message box: its text goes to the output.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            // Shows no dialog and returns nothing; Silverlight's Show is modal and returns a
            // MessageBoxResult.
            Console.WriteLine(messageBoxText);
        }
    }

    /// <summary>
    /// Builds what a XAML file declares onto its component: attributes, property elements, children and
    /// x:Name, which FindName then finds.
    /// </summary>
    internal static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] Namespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Media", "System.Windows.Shapes" };

        internal static void Load(object component, Uri resourceLocator)
        {
            const string marker = ";component/";
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(marker) + marker.Length);
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                var names = new Dictionary<string, object>();
                Fill(component, XElement.Load(stream), names);
                var element = component as FrameworkElement;
                if (element != null)
                {
                    element.NameScope = names;
                }
            }
        }

        static void Fill(object target, XElement element, Dictionary<string, object> names)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class" || attribute.Name == X + "Key")
                {
                    continue;
                }
                string name = attribute.Name == X + "Name" ? "Name" : attribute.Name.LocalName;
                if (name == "Name")
                {
                    names.Add(attribute.Value, target);
                    if (!(target is FrameworkElement))
                    {
                        continue;
                    }
                }
                PropertyInfo property = target.GetType().GetProperty(name);
                property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains("."))
                {
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                    object current = property.GetValue(target);
                    foreach (XElement item in child.Elements())
                    {
                        object value = Create(item, names);
                        if (current is ResourceDictionary)
                        {
                            ((ResourceDictionary)current).Add(item.Attribute(X + "Key").Value, value);
                        }
                        else if (current is IList)
                        {
                            ((IList)current).Add(value);
                        }
                        else
                        {
                            property.SetValue(target, value);
                        }
                    }
                }
                else if (target is Panel)
                {
                    ((Panel)target).Children.Add((UIElement)Create(child, names));
                }
                else if (target is Style)
                {
                    ((Style)target).Setters.Add((Setter)Create(child, names));
                }
                else
                {
                    target.GetType().GetProperty("Content").SetValue(target, Create(child, names));
                }
            }
        }

        static object Create(XElement element, Dictionary<string, object> names)
        {
            object created = Activator.CreateInstance(Resolve(element.Name.LocalName));
            Fill(created, element, names);
            return created;
        }

        static Type Resolve(string name)
        {
            foreach (string ns in Namespaces)
            {
                Type type = typeof(XamlLoader).Assembly.GetType(ns + "." + name);
                if (type != null)
                {
                    return type;
                }
            }
            throw new InvalidOperationException("Unknown XAML type " + name);
        }

        /// <summary>
        /// Turns XAML text into a value of the property's type: numbers, enums, types; strings stay.
        /// </summary>
        internal static object Convert(object value, Type type)
        {
            string text = value as string;
            if (text == null || type == typeof(string) || type == typeof(object))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Type))
            {
                return Resolve(text);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Content Content { get; } = new Content();
    }

    public class Content
    {
        bool isFullScreen;

        /// <summary>
        /// The plug-in size, which the host sets.
        /// </summary>
        public double ActualWidth { get; set; }
        /// <summary>
        /// Both sizes are settable here; in Silverlight they are read-only and follow the plug-in's
        /// size.
        /// </summary>
        public double ActualHeight { get; set; }

        public bool IsFullScreen
        {
            get { return isFullScreen; }
            set
            {
                // Any caller can switch to full screen here; Silverlight honours the change only
                // from a user-initiated handler such as a button click.
                if (isFullScreen != value)
                {
                    isFullScreen = value;
                    FullScreenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler FullScreenChanged;
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// The plug-in's UI thread: a queue of work that the host runs until nothing is pending.
    /// </summary>
    public class Dispatcher
    {
        readonly Queue<Action> work = new Queue<Action>();
        readonly DispatcherSynchronizationContext context;
        int pending;

        public Dispatcher()
        {
            context = new DispatcherSynchronizationContext(this);
        }

        /// <summary>
        /// Returns void, whereas Silverlight's BeginInvoke returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            lock (work)
            {
                work.Enqueue(a);
                Monitor.PulseAll(work);
            }
        }

        internal void CountOperation(int change)
        {
            lock (work)
            {
                pending += change;
                Monitor.PulseAll(work);
            }
        }

        /// <summary>
        /// Queues the action, then runs the queue until it is empty and no operation (a download) is
        /// pending. An exception escaping the work goes to Application.UnhandledException; one left
        /// unhandled there is thrown on.
        /// </summary>
        public void Run(Action action)
        {
            BeginInvoke(action);
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                while (true)
                {
                    Action next;
                    lock (work)
                    {
                        while (work.Count == 0 && pending > 0)
                        {
                            Monitor.Wait(work);
                        }
                        if (work.Count == 0)
                        {
                            return;
                        }
                        next = work.Dequeue();
                    }
                    try
                    {
                        next();
                    }
                    catch (Exception e)
                    {
                        if (Application.Current == null || !Application.Current.RaiseUnhandledException(e))
                        {
                            throw;
                        }
                    }
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }

    /// <summary>
    /// Brings completions (WebClient's) back to the dispatcher and counts the operations still pending.
    /// </summary>
    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        readonly Dispatcher dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            dispatcher.BeginInvoke(() => d(state));
        }

        public override void OperationStarted()
        {
            dispatcher.CountOperation(1);
        }

        public override void OperationCompleted()
        {
            dispatcher.CountOperation(-1);
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            // The content type is dropped; Silverlight's StreamResourceInfo keeps it in
            // ContentType.
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}
