using System;
using System.Windows.Forms;

namespace signalViewer
{
    public partial class mainView : Form, IMessageFilter
    {
        public enum pointType { cross, star, triangle, triangle_down, square, circle, circ, ptFaces, ptAster }

        /// <summary>A remembered view window (first sample and scale).</summary>
        public class timeWindowMemory
        {
            public float xBase, xScale;

            public timeWindowMemory(float xBase, float xScale)
            {
                this.xBase = xBase;
                this.xScale = xScale;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            return false;
        }
    }
}
