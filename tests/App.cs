using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using signalViewer;

/// <summary>Starts signalViewer.exe's own Main once, on an STA thread of its own, and runs test code on its UI thread.</summary>
static class App
{
    static mainView mv;
    static readonly object starting = new object();

    public static mainView MV
    {
        get
        {
            // The lock makes concurrent first callers start the program only once.
            lock (starting)
            {
                if (mv == null) Start();
                return mv;
            }
        }
    }

    static void Start()
    {
        Control.CheckForIllegalCrossThreadCalls = true; //a control used from another thread than its own throws instead of corrupting Mono's drawing
        // A background thread does not keep the test process alive after the tests end.
        var main = new Thread(() => typeof(mainView).Assembly.EntryPoint.Invoke(null, new object[0]));
        main.SetApartmentState(ApartmentState.STA);
        main.IsBackground = true;
        main.Start();
        // Up to 600 tries of 100 ms, i.e. 60 s.
        for (int i = 0; i < 600 && mv == null; i++)
        {
            Thread.Sleep(100);
            if (Application.OpenForms.Count > 0 && Application.OpenForms[0].InvokeRequired && Application.OpenForms[0].Visible) //its thread noted: Invoke reaches it
                mv = (mainView)Application.OpenForms[0];
        }
        if (mv == null) throw new TimeoutException("the main window did not open");
        for (int i = 0; i < 600 && !Field<ToolStripItem>("sfLabel").Text.EndsWith("Hz"); i++)
            Thread.Sleep(100); //the last step of Load writes the frequency into the status strip

    }

    /// <summary>
    /// Invoke blocks until the UI thread has run f and rethrows its exception here.
    /// </summary>
    public static T Run<T>(Func<T> f) => (T)MV.Invoke(f);

    public static void Run(Action a) => MV.Invoke(a);

    /// <summary>A control or field of the main window that the designer keeps private.</summary>
    public static T Field<T>(string name) =>
        (T)typeof(mainView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(MV);

    /// <summary>Clicks a menu item or status label of the main window, as the user would.</summary>
    public static void Click(string name) => Run(() => Field<ToolStripItem>(name).PerformClick());

    /// <summary>Opens a file as File > Open does once the user has picked it.</summary>
    public static void Open(string file) =>
        Run(() => typeof(mainView).GetMethod("loadChosenFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MV, new object[] { file }));

    /// <summary>Writes a TXT file of channels A, B, C with an elapsed-time column at the given sampling frequency.</summary>
    public static string WriteTxt(int samples, int fs)
    {
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sp_" + Guid.NewGuid().ToString("N") + ".txt");
        var sb = new System.Text.StringBuilder("'Elapsed time',A,B,C\n'hh:mm:ss.mmm',mV,mV,mV\n");
        for (int i = 0; i < samples; i++)
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "'{0:m\\:ss\\.fff}',{1},{2},{3}\n",
                TimeSpan.FromMilliseconds(i * 1000.0 / fs), Math.Sin(i / 10.0), i % 7, i);
        System.IO.File.WriteAllText(file, sb.ToString());
        return file;
    }

    /// <summary>The title and text of a message box (Mono keeps the text in a field, not in a control).</summary>
    public static string TextOf(Form f) =>
        f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string))
            .Aggregate(f.Text, (s, x) => s + " " + x.GetValue(f));

    /// <summary>Answers the next form of type T that opens (a dialog the program shows modally), on its own thread.</summary>
    public static void WhenOpen<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
    {
        ThreadPool.QueueUserWorkItem(_ =>
        {
            // Up to 200 tries of 50 ms, 10 s; then it gives up without a sign.
            for (int i = 0; i < 200; i++, Thread.Sleep(50))
            {
                T f; //InvokeRequired: Mono notes a form's thread only once its window exists, and until then Invoke would run the answer on this thread
                try { f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && x.InvokeRequired && x != mv && (which == null || which(x))); }
                catch (InvalidOperationException) { continue; } //the UI thread opened or closed a form meanwhile: look again
                // The answer runs on the dialog's own thread while the caller may be blocked by
                // the modal dialog.
                if (f != null) { f.Invoke((Action)(() => answer(f))); return; }
            }
        });
    }
}
