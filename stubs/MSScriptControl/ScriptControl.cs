// Stand-in for the COM Microsoft Script Control (MSScriptControl.ScriptControl), which is Windows-only:
// SVP_Mount names it only as a parameter type and calls nothing on it.
namespace MSScriptControl
{
    public class ScriptControl
    {
    }
}
