/*
 * Stores an index and a name in a disposable struct so it can be used in a using block; the color
 * argument is not kept, and Dispose has an empty body.
 */
using System;
using Microsoft.Xna.Framework;

namespace PerformanceMeasuring.GameDebugTools
{
    public struct TimeRulerHelper : IDisposable
    {
        readonly int _index;
        readonly string _name;
        public TimeRulerHelper(int index, string name, Color color)
        {
            _index = index;
            _name = name;
        }

        public void Dispose()
        {
        }
    }
}
