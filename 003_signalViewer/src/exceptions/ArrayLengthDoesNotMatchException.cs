/*
 * Defines an exception with no extra data, each constructor forwarding its arguments to the
 * matching Exception constructor.
 */
using System;

namespace signalViewer.exceptions
{
    class ArrayLengthDoesNotMatchException : Exception
    {
        public ArrayLengthDoesNotMatchException() : base() {}
        public ArrayLengthDoesNotMatchException(string message) : base(message) {}
        /// <summary>
        /// The passed exception becomes InnerException, so the underlying error stays reachable.
        /// </summary>
        public ArrayLengthDoesNotMatchException(string message, Exception inner) : base(message, inner) { }
    }
}
