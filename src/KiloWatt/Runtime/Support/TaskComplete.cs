/*
 * Callback signature taking the finished ITask and an Exception describing its error.
 */
using System;

namespace KiloWatt.Runtime.Support
{
    public delegate void TaskComplete(ITask task, Exception error);
}
