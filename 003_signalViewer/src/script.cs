/*
 * Loads a text file of commands and replays them one by one through mainView.processCommand,
 * showing each command and its result in a progress window. The constructor sorts lines into
 * description (lines starting with '%') and code; run then executes code in order. It stops when
 * the main view's cancelRunningScript flag is set or the progress window is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace signalViewer
{
    /// <summary>
    /// basic script framework class
    /// </summary>
    public class script
    {
        /// <summary>
        /// filename of the script
        /// </summary>        
        public string filename;

        /// <summary>
        /// name of the script (generated from filename)
        /// </summary>
        public string scriptName;

        public List<string> description = new List<string>();

        /// <summary>
        /// actual script data, containing code lines
        /// </summary>
        public List<string> code = new List<string>();

        /// <summary>
        /// creates a script from a filename
        /// </summary>
        /// <param name="file"></param>
        public script(string file)
        {
            filename = file;
            scriptName = Path.GetFileNameWithoutExtension(file);
            string line;
            using (StreamReader sr = File.OpenText(file))
            {
                while ((line = sr.ReadLine())!=null)
                {
                    // Lines of zero or one character are dropped, so a lone '%' is neither
                    // description nor code.
                    if (line.Length <= 1) continue;
                    if ((line[0] == '%')) description.Add(line);
                    else
                    {
                        code.Add(line);
                    }
                }
            }
        }

        public override string ToString()
        {
            return scriptName;
        }


        

        public void run(bool synchronous)
        {
            // Takes the first open form as the main view; the cast needs that form to be a
            // mainView.
            mainView parent = (mainView)System.Windows.Forms.Application.OpenForms[0];
            ProgressForm pf = null;
            parent.Invoke(new Action(() => //the form lives on the main window's thread, also when Batch's worker runs the script
            {
                pf = new ProgressForm();
                pf.Show();
                pf.TopMost = true;
                pf.Text = "Run script:" + filename;
                pf.button1.Text = "Cancel (Esc)";
                pf.addText("Running a script..." + DateTime.Now.ToLongTimeString());
            }));
            var t = new System.Threading.Tasks.Task(() =>
            {
                try
                {
                    float progress = 0;
                    for (int i = 0; i < code.Count; i++)
                    {
                        pf.addText(code[i]);
                        // Checked before and after each command: before, the echoed line is not
                        // executed; after, its result is not shown.
                        if (parent.cancelRunningScript) break;
                        string res = mainView.processCommand(code[i]);
                        if (parent.cancelRunningScript) break;

                        // A closed or hidden progress window throws here, and the catch below ends
                        // the run without adding any text.
                        if ((pf == null) || (pf.IsDisposed) || (!pf.Visible)) throw new Exception("User canceled process");
                        pf.addText("=>" + res);
                        // Percentage after the line just done, e.g. with 4 lines, after the
                        // second: (1+1)/4·100 = 50.
                        progress = ((float)i + 1) / ((float)code.Count) * 100;
                        pf.transTXT = "";
                        pf.pgVal = (int)progress;
                        pf.safeRefr();
                    }
                    if (parent.cancelRunningScript)
                        pf.addText("Script execution canceled");
                    else
                        pf.addText("Script execution finished..." + DateTime.Now.ToLongTimeString());
                }
                catch (System.Exception)
                {
                    
                }
                finally
                {
                    // Only a synchronous run closes the window; an asynchronous one leaves it open
                    // showing the final message.
                    if (synchronous)
                        pf.safeClose();
                }
            }
            );
            // RunSynchronously executes the loop on the calling thread, so run returns after the
            // last command; Start queues it and returns at once.
            if (synchronous) t.RunSynchronously(); else t.Start();
        }      


    }
}
