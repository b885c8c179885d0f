using System;
using System.Threading;

namespace Branevik.Gui {
    /// <summary>
    /// Interface representing a threaded data retriever.
    /// </summary>
    public interface IThreadedRetriever {
        #region GETSET

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>  The error. </value>
        Exception Error { get; }
        #endregion

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <returns> Whether the thread encountered an error. </returns>
        bool HasError();

        /// <summary>
        /// Determines whether this instance is canceled.
        /// </summary>
        /// <returns> Whether the thread has been canceled. </returns>
        bool IsCanceled();

        /// <summary>
        /// Execute the thread.
        /// </summary>
        /// <returns> Thread. </returns>
        Thread Exec();
    }
}
