/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
namespace signalViewer.CUDA
{
    class GPU_FFT
    {
        public GPU_FFT() { }
    }
}
