using System;
using System.Collections.Generic;
using System.Linq;

namespace signalViewer
{
    /// <summary>
    /// global variables
    /// </summary>
    public static class globalVariables
    {
        /// <summary>
        /// set the global variable, if the variable does not exist, it is created
        /// </summary>
        /// <param name="variableName">variable name</param>
        /// <param name="newValue">new variable value</param>
        public static void setVar(string variableName, object newValue)
        {
            if (variableName.Length <= 1)
                return;
            if (variableName[0] != '@')
                return;
            globVar setvar = null;
            for (int i = 0; i < variablesList.Count; i++)           
                if (variablesList[i].name.Equals(variableName))
                {
                    setvar = variablesList[i];
                    break;
                }
            if (setvar == null)
            {
                setvar = new globVar();
                variablesList.Add(setvar);
            }
            setvar.name = variableName;
            setvar.value = newValue;
            setvar.timeStamp = DateTime.Now;            
        }

        /// <summary>
        /// get value from the variable
        /// </summary>
        /// <param name="variableName">the name of the variable</param>
        /// <returns>the variable value</returns>
        public static object getVar(string variableName)
        {
            for (int i = 0; i < variablesList.Count; i++)
                if (variablesList[i].name.Equals(variableName))
                    return variablesList[i].value;
            return null;
        }


        /// <summary>
        /// an instance of a global variable
        /// </summary>
        public class globVar
        {
            public string name { get; set; }
            public object value { get; set; }

            public DateTime timeStamp { get; set; }
        }

        /// <summary>
        /// list of the variables
        /// </summary>
        public static List<globVar> variablesList = new List<globVar>();
    }

}
