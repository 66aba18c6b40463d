/*
 * Compiles a TARGET=expression string into a method called once per sample. The target part is
 * dropped, and each #NAME token becomes a float parameter pN. Names ending in _VAL, _DN or _DT are
 * bound to channels of the main window. The rewritten expression is wrapped in a generated
 * Evaluator class and compiled with the CodeDom C# provider. Callers read method, evaluatorType,
 * channelsList and after_string, whose indexes line up with paramsNamesList; on failure method is
 * null and errorFound says why.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using signalViewer;


using Microsoft.CSharp;

using System.CodeDom.Compiler;
using System.CodeDom;
using System.Reflection;


namespace plugins_package_special
{
    public partial class SVP_Evaluator : UserControl
    {
        /// <summary>
        /// The class "evaluatorMachine" compiles the expression by generateMethod(...).
        /// That class contains all matters neccessary for fast data generation and processing.
        /// </summary>
        public class evaluatorMachine
        {
            // a list of names matched in expression; the list will contain names that should represents traces in signalPlant
            public List<string> paramsNamesList;


            // input graphPanels = channels
            public graphPanel[] channelsList;

            /// <summary>
            /// Suffix after the last underscore of each parameter, by parameter index; channelsList
            /// holds the bound channel for VAL, DN and DT and null otherwise.
            /// </summary>
            public string[] after_string;
            public MethodInfo method;
            public Type evaluatorType; // definition of new type create on thru Reflection Dll
            public string errorFound = "";

            public string originalExpression = "";
            public evaluatorMachine(string rawExpression)
            { originalExpression = rawExpression; method = generateMethod(originalExpression); }


            public MethodInfo generateMethod(string rawExpression)
            {
                errorFound = "";
                paramsNamesList = new List<string>();
                if (rawExpression.IndexOf("=") > 0)
                {
                    rawExpression = rawExpression.Substring(rawExpression.IndexOf("=") + 1);
                }

                int l = rawExpression.Length;
                if (0 < l)
                {
                    // An expression ending in an operator or '(' is rejected before compiling,
                    // e.g. A=#BP_VAL*.
                    char c0 = rawExpression[l - 1];
                    if (c0.Equals('*') || c0.Equals('/') || c0.Equals('-') || c0.Equals('+') || c0.Equals('('))
                    { errorFound = "Unfinished expression"; return null; }
                }
                // Evaluate casts the expression to float, so double results of Math functions are
                // narrowed.
                string rs = @" 
          
            using System;

            

            public class Evaluator 
            { public float Evaluate(<!parameters!>) { return (float)(" + rawExpression + @"); } } ";

                try
                {

                    // A token runs from '#' to the next operator, space, ')' or ',', or through
                    // the last character. Math.Sin(#TIME*30)+#BP_VAL/#BP_DT yields #TIME, #BP_VAL
                    // and #BP_DT as p0, p1 and p2; repeats keep their first index.
                    for (int i = 0; i < rawExpression.Length; i++)
                        if (rawExpression[i].Equals('#'))
                        {
                            int i2 = i; // here we remember the END-MARK
                            for (int j = i + 1; j < rawExpression.Length; j++)
                            {
                                if (rawExpression[j].Equals('*') ||
                                    rawExpression[j].Equals('/') ||
                                    rawExpression[j].Equals('-') ||
                                    rawExpression[j].Equals('+') ||
                                    rawExpression[j].Equals(' ') ||
                                    rawExpression[j].Equals(')') ||
                                    rawExpression[j].Equals(',') ||
                                    j == rawExpression.Length - 1)
                                {
                                    i2 = j;
                                    if (j == rawExpression.Length - 1) i2++;
                                    break;
                                }
                            }


                            string parName = rawExpression.Substring(i, i2 - i);
                            // A ')' can only end up in the name when it is the expression's final
                            // character.
                            parName = parName.Replace(")", "");
                            //check parName uniqueness
                            if (!paramsNamesList.Contains(parName))
                                paramsNamesList.Add(parName);
                        }
                }
                catch (Exception err) { mainView.log(err, "Function generator", this); errorFound = "Error parsing parameters"; return null; }
                try
                {
                    string pars = "";
                    for (int i = 0; i < paramsNamesList.Count; i++)
                    {
                        string par = "float p" + i.ToString();
                        pars += (par);
                        if ((i < paramsNamesList.Count - 1)) pars += (",");
                    }


                    var ParAndLenList = from x in paramsNamesList orderby x.Length descending select x; //the longer names first, so that no shorter name is replaced inside them

                    mainView mv = mainView.returnMV();
                    channelsList = new graphPanel[paramsNamesList.Count];

                    after_string = new string[paramsNamesList.Count];

                    foreach (var x in ParAndLenList)
                    {
                        int index = paramsNamesList.IndexOf(x);
                        // For example, this order keeps #SAMPLE from being replaced inside
                        // #SAMPLES_VAL.
                        rs = rs.Replace(x, "p" + index.ToString());

                        string chName = x.Replace("#", "");
                        int j = chName.LastIndexOf("_"); //the suffix follows the last underscore, a channel name may hold others
                        string afterAfter = "";
                        if (0 < j)
                            afterAfter = chName.Substring(j + 1, chName.Length - (j + 1));

                        // Only these suffixes bind a channel, and a channel name that cannot be
                        // found fails the whole compile; other names keep a null channel.
                        if (afterAfter.Equals("DN") || afterAfter.Equals("DT") || afterAfter.Equals("VAL"))
                        {
                            chName = chName.Substring(0, chName.LastIndexOf("_"));

                            graphPanel gp_ = mv.getGPbyName(chName);

                            if (gp_ == null)
                            {
                                errorFound = "Cannot recognize channel " + chName;
                                return null;
                            }

                            channelsList[index] = gp_;
                        }

                        after_string[index] = afterAfter;

                    }

                    // The parameter list is filled in last, once every token has become its pN
                    // name.
                    rs = rs.Replace("<!parameters!>", pars);
                    CodeSnippetCompileUnit csc = new CodeSnippetCompileUnit(rs);

                    CodeDomProvider CPP = new CSharpCodeProvider();

                    System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters();
                    cp.ReferencedAssemblies.Add("mscorlib.dll");
                    cp.ReferencedAssemblies.Add("System.Core.dll");


                    CompilerResults cr = CPP.CompileAssemblyFromDom(cp, csc);
                    // Only the first compile error is reported.
                    if (cr.Errors.HasErrors) { errorFound = "(C# compiler): " + cr.Errors[0].ErrorText; ; return null; }
                    evaluatorType = cr.CompiledAssembly.GetType("Evaluator");

                    return evaluatorType.GetMethod("Evaluate");
                }
                catch (Exception err) { mainView.log(err, "Function generator compiler", this); errorFound = "Error compiling expression";  return null; }
            }
        }
    }
}
