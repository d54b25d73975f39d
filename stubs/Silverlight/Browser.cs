// Stand-in for the browser that hosts the Silverlight plug-in: the window's script object and its screen.
using System;
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public class ScriptObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object GetProperty(string name)
        {
            object value;
            properties.TryGetValue(name, out value);
            return value;
        }

        public void SetProperty(string name, object value)
        {
            properties[name] = value;
        }
    }

    public class HtmlWindow : ScriptObject
    {
        public HtmlWindow()
        {
            // The host sets the screen's width and height (doubles) on this object.
            SetProperty("screen", new ScriptObject());
        }

        /// <summary>
        /// The script goes to the error output, where a browser's console would show it.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }

    public static class HtmlPage
    {
        static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return window; }
        }
    }
}

namespace System.Windows.Ink
{
    // Only imported by the application: a placeholder so that the namespace exists.
    internal class Placeholder
    {
    }
}

namespace System.Windows.Documents
{
    // Only imported by the application: a placeholder so that the namespace exists.
    internal class Placeholder
    {
    }
}
