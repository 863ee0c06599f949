/*
 * Bridges the inner .NET object's FieldServiceStateChanged event to COM subscribers through one
 * shared FieldServiceStateChangedNotifyAdapter. Adding the first COM handler hooks the adapter
 * onto the inner event. Removing handlers unhooks it once the adapter holds none, so this wrapper
 * subscribes to the inner event at most once.
 */
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement;
using Zentevik.EvvaVex.Private.Base.Utilities;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.SystemStateInfoHandler
{	
    #region IPMSFieldServiceStateChangedNotify

    public partial class CPMSSystemStateInfoHandler
    {
        /// <summary>
        /// Created on first connect and dropped on disconnect; COM handlers are kept in its
        /// ValueChangedDelegate rather than on this class.
        /// </summary>
        private FieldServiceStateChangedNotifyAdapter fieldServiceStateChangedNotifyAdapter;
        /// <summary>
        /// Stops the adapter from being subscribed to the inner event a second time when several
        /// COM handlers are added.
        /// </summary>
        private bool fieldServiceStateChangedConnected = false;

        private void ConnectToFieldServiceStateChangedNotify()
        {
            if (!fieldServiceStateChangedConnected)
            {
                // Inner objects without the event interface are left unsubscribed, and the flag
                // stays false.
                if (pureInnerObject is IFieldServiceStateChangedEvent)
                {
                    fieldServiceStateChangedNotifyAdapter = new FieldServiceStateChangedNotifyAdapter();
                    (pureInnerObject as IFieldServiceStateChangedEvent).FieldServiceStateChanged += fieldServiceStateChangedNotifyAdapter.AdoptedFieldServiceStateChanged;
                    fieldServiceStateChangedConnected = true;
                }
            }

        }

        private void DisconnectToFieldServiceStateChangedNotify()
        {
            if (fieldServiceStateChangedConnected)
            {
                // Unhooks only after the last COM handler is gone; with two handlers added, the
                // first removal leaves the subscription in place.
                if (fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate == null)
                {
                    if (pureInnerObject is IFieldServiceStateChangedEvent)
                    {
                        (pureInnerObject as IFieldServiceStateChangedEvent).FieldServiceStateChanged -= fieldServiceStateChangedNotifyAdapter.AdoptedFieldServiceStateChanged;
                        fieldServiceStateChangedConnected = false;
                        fieldServiceStateChangedNotifyAdapter = null;
                    }
                }
            }

            GarbageCollector.SuggestCleanup();
        }

        public event COMFieldServiceStateChangedEventHandler OnFieldServiceStateChanged
        {
            add
            {
                // Connect runs before the add so that the adapter exists when the first handler
                // arrives.
                ConnectToFieldServiceStateChangedNotify();
                fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate += value;
            }
            remove
            {
                // The handler comes off the adapter first, so the null check in the disconnect
                // sees the updated delegate.
                fieldServiceStateChangedNotifyAdapter.ValueChangedDelegate -= value;
                DisconnectToFieldServiceStateChangedNotify();
            }
        }
    }

    #endregion
}
