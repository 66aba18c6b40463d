using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using signalViewer;

/// <summary>Starts signalViewer.exe's own Main once, on an STA thread of its own, and runs test code on its UI thread.</summary>
static class App
{
    static mainView mv;

    public static mainView MV
    {
        get
        {
            lock (typeof(App))
            {
                if (mv == null) Start();
                return mv;
            }
        }
    }

    static void Start()
    {
        var main = new Thread(() => typeof(mainView).Assembly.EntryPoint.Invoke(null, new object[0]));
        main.SetApartmentState(ApartmentState.STA);
        main.IsBackground = true;
        main.Start();
        for (int i = 0; i < 600 && mv == null; i++)
        {
            Thread.Sleep(100);
            if (Application.OpenForms.Count > 0 && Application.OpenForms[0].IsHandleCreated && Application.OpenForms[0].Visible)
                mv = (mainView)Application.OpenForms[0];
        }
        if (mv == null) throw new TimeoutException("the main window did not open");
    }

    public static T Run<T>(Func<T> f) => (T)MV.Invoke(f);

    public static void Run(Action a) => MV.Invoke(a);

    /// <summary>Answers the next form of type T that opens (a dialog the program shows modally), on its own thread.</summary>
    public static void WhenOpen<T>(Action<T> answer) where T : Form
    {
        ThreadPool.QueueUserWorkItem(_ =>
        {
            for (int i = 0; i < 200; i++, Thread.Sleep(50))
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f != null) { f.Invoke((Action)(() => answer(f))); return; }
            }
        });
    }
}
