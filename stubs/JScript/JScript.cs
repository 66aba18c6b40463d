// Stand-in for JScript .NET (Microsoft.JScript.dll), which Mono doesn't have: only the two members that SVP_Mount
// calls to check a formula. The evaluation is handed to the JavaScript interpreter Jint (NuGet package).
namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        internal Jint.Engine jint = new Jint.Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}

namespace Microsoft.JScript
{
    public class Eval
    {
        /// <summary>
        /// evaluates a JScript expression (numbers, + - * / %, parentheses, Math.*) and returns its value
        /// </summary>
        public static object JScriptEvaluate(object source, Microsoft.JScript.Vsa.VsaEngine engine)
        {
            return engine.jint.Evaluate(source.ToString()).ToObject();
        }
    }
}
