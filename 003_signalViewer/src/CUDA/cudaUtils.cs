/*
 * Declares a class holding only an empty constructor, with ArraysUtils static members imported
 * into scope.
 */
using static signalViewer.MathUtils.ArraysUtils;

namespace signalViewer.CUDA
{
    class cudaUtils
    {
        public cudaUtils()
        {

        }
    }
}
