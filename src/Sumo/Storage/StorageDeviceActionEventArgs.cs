using System;
using Microsoft.Xna.Framework.Storage;

namespace Sumo.Storage
{
    /// <summary>
    /// Class containing data for the StorageDeviceAction event
    /// </summary>
    public class StorageDeviceActionEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are readonly, so handlers see the container and dialog action fixed at
        /// construction.
        /// </summary>
        public readonly StorageContainer StorageContainer;
        public readonly DialogAction DialogAction;

        public StorageDeviceActionEventArgs(StorageContainer storageContainer, DialogAction dialogAction)
        {
            StorageContainer = storageContainer;
            DialogAction = dialogAction;
        }
    }
}
