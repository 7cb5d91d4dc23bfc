// Stand-in for the framework of the host program that loads this plug-in (Allabex.Core): plug-in
// base, logging and the wait cursor, with only the members that AutoCalc.Win calls.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Allabex.Core.Plugins
{
    /// <summary>
    /// Names the arguments a plug-in takes, in order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginArgumentsAttribute : Attribute
    {
        internal readonly string[] Names;

        public PluginArgumentsAttribute(params string[] names)
        {
            Names = names;
        }
    }

    /// <summary>
    /// A plug-in that the host runs with Exec.
    /// </summary>
    public abstract class Plugin
    {
        /// <summary>
        /// What the host calls: checks the arguments, then runs the plug-in.
        /// </summary>
        public object Exec(ArrayList argumentsList)
        {
            CheckArguments(argumentsList);
            return InternalExec(argumentsList);
        }

        /// <summary>
        /// Throws ArgumentException when the number of arguments differs from the names in the
        /// class's [PluginArguments].
        /// </summary>
        protected virtual void CheckArguments(ArrayList argumentsList)
        {
            PluginArgumentsAttribute attribute = (PluginArgumentsAttribute)Attribute.GetCustomAttribute(GetType(), typeof(PluginArgumentsAttribute));
            int expected = attribute == null ? 0 : attribute.Names.Length;
            if (argumentsList.Count != expected)
                throw new ArgumentException(string.Format("Ожидалось аргументов: {0}, передано: {1}.", expected, argumentsList.Count));
        }

        protected virtual object InternalExec(ArrayList argumentsList)
        {
            return null;
        }
    }
}

namespace Allabex.Core.Logging
{
    /// <summary>
    /// The host's loggers.
    /// </summary>
    public static class Loggers
    {
        public static readonly Logger Main = new Logger();
    }

    /// <summary>
    /// Writes to standard error.
    /// </summary>
    public class Logger
    {
        public void Error(string message, Exception ex)
        {
            Console.Error.WriteLine("{0}: {1}", message, ex);
        }
    }
}

namespace Allabex.Core.WinViews.Forms
{
    /// <summary>
    /// Shows the wait cursor until disposed, then puts back the cursor it found.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
