/*
 * Delegate types for calls with no arguments, with an int and message, and for adding a channel
 * panel.
 */
namespace signalViewer
{
    public delegate void simpleDelegate();
    public delegate void simpleIntStringDelegate(int value, string mess);
    public delegate void complexDelegateAddChannel(graphPanel gp, int pos, bool autocolor);
}
