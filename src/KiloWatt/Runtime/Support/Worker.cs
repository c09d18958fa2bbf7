using System;

namespace KiloWatt.Runtime.Support
{
    #region Documentation (internal)

    /// <summary>
    /// Internal
    /// </summary>

    #endregion
    internal class Worker : ITask
    {
        #region Fields (internal)

        /// <summary>
        /// Internal
        /// </summary>
        internal TaskContext Context;

        /// <summary>
        /// Internal
        /// </summary>
        internal TaskFunction Function;

        /// <summary>
        /// Internal
        /// </summary>
        internal TaskComplete Completion;

        /// <summary>
        /// Internal
        /// </summary>
        internal Exception Error;

        /// <summary>
        /// Internal
        /// </summary>
        internal Worker Next;

        #endregion

        /// <summary>
        /// Internal
        /// </summary>
        internal Worker(TaskFunction function, TaskComplete completion)
        {
            Function = function;
            Completion = completion;
            Error = null;
        }
    }
}
