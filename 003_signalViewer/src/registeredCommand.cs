/*
 * Holds a method found by reflection together with its help text, and runs it with the single
 * string argument it is given. The method is invoked either on a new instance from the host plugin
 * or on the application's first open form. Any failure comes back as a message string.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace signalViewer
{
    /// <summary>
    /// a registred command stored in a plugin
    /// </summary>
    public class registeredCommand
    {
        public MethodInfo method;
        public string methodHelp;
        public generalPlugin hostPlugin = null;
        public registeredCommand(MethodInfo mi, string helpString, generalPlugin host = null)
        {
            method = mi;
            methodHelp = helpString;
            hostPlugin = host;
        }


        /// <summary>
        /// run a command
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string runCommand(string param)
        {
            // Errors become a returned text, including a failed cast or an exception thrown inside
            // the invoked method. For the latter, Invoke wraps the exception, so the message shown
            // is the wrapper's.
            try
            {
                object[] o = { param };
                if (hostPlugin != null)
                {
                    string result = "";
                    // A fresh instance is made for every call and disposed right after it, so
                    // nothing on it lasts between runs.
                    using (Control pluginInstance = (Control)hostPlugin.newInstance())
                    {
                        result = (string)method.Invoke(pluginInstance, o);
                    }
                    return (result);
                }
                else
                {
                    // The first open form must be a mainView, or the cast throws.
                    mainView mv = (mainView)Application.OpenForms[0];
                     return (string)method.Invoke(mv, o);
                }
            }
            catch (Exception e)
            {
                return "Run command error:" + e.Message;
            }
        }
    }
}
