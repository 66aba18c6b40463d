// Stand-in for the COM interface of MATLAB's automation server (MLApp.MLApp), which can't be had here:
// MATLAB is not rebuilt and Mono has no COM activation. Only the three members that SignalPlant calls.
namespace MLApp
{
    public interface MLApp
    {
        string Execute(string command);
        void PutWorkspaceData(string name, string workspace, object data);
        object GetVariable(string name, string workspace);
    }
}
