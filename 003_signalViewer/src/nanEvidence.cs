/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace signalViewer
{
    internal class nanEvidence
    {
        public nanEvidence()
        {
        }
    }
}
