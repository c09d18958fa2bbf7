/*
 * Holds a storage container and a dialog action for event handlers; both are set once in the
 * constructor and exposed as readonly public fields.
 */
using System;
using Microsoft.Xna.Framework.Storage;

namespace Sumo.Storage
{
    /// <summary>
    /// Class containing data for the StorageDeviceAction event
    /// </summary>
    public class StorageDeviceActionEventArgs : EventArgs
    {
        public readonly StorageContainer StorageContainer;
        public readonly DialogAction DialogAction;

        public StorageDeviceActionEventArgs(StorageContainer storageContainer, DialogAction dialogAction)
        {
            StorageContainer = storageContainer;
            DialogAction = dialogAction;
        }
    }
}
