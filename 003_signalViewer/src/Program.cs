using System;
using System.Windows.Forms;

namespace signalViewer
{
    static class Program
    {
        /// <summary>
        /// mainView has to be the first open form: all parts find it as Application.OpenForms[0]
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainView());
        }
    }
}
