using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace signalViewer
{
    /// <summary>
    /// general pulbic plugin
    /// </summary>
    public class generalPlugin
    {
        /// <summary>
        /// local instance of the plugin (may be also used as a target for progress window) 
        /// </summary>
        public object localInstance;


        public Type pluginType;

        /// <summary>
        /// polugin name
        /// </summary>
        public String name = "undefined";

        /// <summary>
        /// poligin category
        /// </summary>
        public String category = "undefined";

        /// <summary>
        /// plugin desrcription
        /// </summary>
        public String description = "undefined";

        /// <summary>
        /// plugin Authors
        /// </summary>
        public string authors = "undefined";

        /// <summary>
        /// plugin filename
        /// </summary>
        public string filename = "";

        /// <summary>
        /// polugin may have several operations
        /// </summary>
        public List<registeredCommand> registeredCommands = new List<registeredCommand>();

        /// <summary>
        /// Loads the assembly and returns every type, so callers can pass each index to the
        /// constructor.
        /// </summary>
        public static Type[] getNumTypes(string dllName)
        {
            var DLL = Assembly.LoadFrom(dllName);
            Type[] commandTypes = DLL.GetTypes();
            return commandTypes;
        }

        /// <summary>
        /// loads plugin
        /// </summary>
        /// <param name="dllName"></param>
        /// <param name="index"></param>
        public generalPlugin(string dllName, int index)
        {
            var DLL = Assembly.LoadFrom(dllName);
            filename = dllName;
            Type[] commandTypes = DLL.GetTypes();

            // Only types whose names start with "SVP_" (ordinal) become plugins. Others leave
            // pluginType null and name "undefined". newInstance then reports the error. An index
            // past the type list throws here, outside the try.
            if (!commandTypes[index].Name.StartsWith("SVP_", StringComparison.Ordinal))
                return;
            pluginType = commandTypes[index];
            if (pluginType == null)
            {
                string types = "";
                foreach (Type t in commandTypes)
                {
                    types = types + "\r\n" + t.Name;
                }
                MessageBox.Show("Error reading plugin " + pluginType.Name + " from file " + dllName + ". Types:" + types + "\r\n INDEX:" + index);
                return;
            }
            try
            {
                // The plugin type needs a public parameterless constructor.
                localInstance = Activator.CreateInstance(pluginType);

                //register all commands in a plugin in registeredCommands 
                MethodInfo[] methods = pluginType.GetMethods();
                for (int i = 0; i < methods.Length; i++)
                {
                    // The length check lets Substring(0, 8) work and leaves at least one character
                    // for the command name.
                    if (methods[i].Name.Length >= 9)
                        if (methods[i].Name.Substring(0, 8) == "COMMAND_")
                        {
                            string name = methods[i].Name.Substring(8);
                            // Each COMMAND_X needs a public static, parameterless CMDDESCRIPTION_X
                            // returning string. If it is missing, the exception stops the
                            // remaining registration and the metadata calls, so those fields stay
                            // "undefined".
                            string help = (string)pluginType.GetMethod("CMDDESCRIPTION_" + name).Invoke(null, null);
                            registeredCommand rc = new registeredCommand(methods[i], help, this);
                            registeredCommands.Add(rc);
                        }
                }

                // Late-bound calls: the plugin must expose these four methods. Any failure lands
                // in the catch below.
                category = ((dynamic)localInstance).getCategory();  //invoke getCategory method
                name = ((dynamic)localInstance).getName();  //invoke getName method
                description = ((dynamic)localInstance).getDescription();  //invoke getDescription method
                authors = ((dynamic)localInstance).getDeveloperInfo();  //invoke getDeveloperInfo method
            }
            catch (Exception e)
            {
                MessageBox.Show("Error reading plugin " + pluginType.Name + " from file " + dllName + " :" + e.Message);
            }
        }

        public object newInstance()
        {
            if (pluginType == null) { MessageBox.Show("Wrong plugin definition: " + this.name); return null; }
            // Each call returns a fresh object, separate from localInstance.
            return Activator.CreateInstance(pluginType);
        }

        public override string ToString()
        {
            return name;
        }
    }
}
