using System.Windows.Forms;

namespace signalViewer
{
    public class standardPluginForm : Form
    {
    }
}
