/*
 * Exposes a .NET performer object to COM clients: the constructor resolves a performer type by
 * name and, when activated from outside through COM, creates the instance itself. Every COM
 * interface method then forwards to that inner object through an `as` cast to the matching .NET
 * interface. Each forwarding method has the same shape: preset the out values, optionally log
 * entry, call the inner object or throw FailException when the cast yields null, convert any
 * exception with ComUtils.ParseException, log exit with that exception, and only then rethrow it.
 * Interface pointers cross the boundary both ways, outgoing ones through
 * ComUtils.returnPureAsRequestedCOMInterface and incoming data objects through
 * PureDotnetWrapperFactory. Three events are relayed from the inner object to COM sinks through
 * notification adapters that are subscribed on the first handler and released when the last one is
 * removed.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

using Com2Dotnet = Zentevik.EvvaVex.Private.Base.Com2Dotnet;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.AcfieldService
{

// This wrapper extends class ComBaseWrapper.
// It allows instantiation, using interface IPMSPerformer, of a C++ CPMSDICOMMediaFieldServicePerformer
// converted in .NET CPMSDICOMMediaFieldServicePerformerWrapper.
[Guid("1B4ECA24-B208-11d3-8CCD-00C04F9DE824"),
ProgId("CPMSDICOMMediaFieldServicePerformer.EVM"),
ComSourceInterfaces(typeof(Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify), typeof(Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify), typeof(Com2Dotnet.Ipms.Job.IPMSUserProgressNotify))]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
public class CPMSDICOMMediaFieldServicePerformer : ComBaseWrapper,
    Com2Dotnet.Ipms.Job.IPMSCancel,
    Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory,
    Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory,
    Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory,
    Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary,
    Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
{
    // Specifics from COM2Wrapper-class library

    private PerformerNotifyAdapter performerNotifyAdapter;
    /// <summary>
    /// Set only after performerNotifyAdapter has been created and subscribed to the inner object's
    /// PerformerChanged event, and cleared when that adapter is unsubscribed and dropped. It stops
    /// ConnectToPerformerNotify from subscribing a second adapter when more handlers are added.
    /// </summary>
    private bool performerConnected;
    /// <summary>
    /// Relays the inner object's PerformerProgressChanged event to the onPerformerProgressChanged
    /// handlers; it is non-null only between a successful connect and the matching disconnect.
    /// </summary>
    private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
    /// <summary>
    /// Guards the progress adapter the same way performerConnected guards the performer adapter, so
    /// at most one progress subscription exists on the inner object at a time.
    /// </summary>
    private bool progressConnected;
    /// <summary>
    /// Relays the inner object's UserProgressChanged event to the onUserProgress handlers; it is
    /// created on the first add and set back to null once the last handler is removed.
    /// </summary>
    private UserProgressNotifyAdapter userProgressNotifyAdapter;
    /// <summary>
    /// True only while userProgressNotifyAdapter is subscribed to the inner object; checked on
    /// connect to avoid double subscription and on disconnect to skip work when nothing is
    /// attached.
    /// </summary>
    private bool userProgressConnected;

    // End of Specifics from COM2Wrapper-class library

    // IMPLEMENTATION of IPMSCancel INTERFACE
    // This interface allows to abort a service object and restart it in an ABORTING state.
    // The service object can end in one of the following terminal states: SUCCESS, FAILURE or CANCELLED.
    private /* IPMSCancel */ ICancel ICancelRef
    {
        get
        {
            // The cast is re-evaluated on every access and yields null rather than throwing when
            // the inner object does not implement ICancel, which is why each IPMSCancel method
            // tests it before use.
            return this.pureInnerObject as ICancel;
        }
    }

    // IMPLEMENTATION of IPMSCancel INTERFACE (UN-VIRTUALISED VERSION!)

    void Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest()
    {
        // Holds the converted failure so it is thrown only after the exit log in the finally block
        // has recorded it; it stays null when the call succeeds.
        System.Exception wrapperException = null;
        // Read once per call with the interface name as key, so the entry and exit log calls below
        // are always both made or both skipped, even if the setting changes mid-call.
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSCancel");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                // Records the assembly full name, the runtime type name and the
                // interface-qualified method name; GetType() reports the runtime type, so a
                // derived class would log under its own name.
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
            }

            // Main Body
            if (ICancelRef != null)
            {
                // Forwards the abort request; the wrapper keeps no cancellation state of its own,
                // so flags read later come straight from the inner object.
                ICancelRef.AbortRequest();
            }
            else
            {
                // Reached when the inner object lacks ICancel; the message carries the inner
                // object's runtime type name, and the exception goes through the same conversion
                // below as any other failure.
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            // Every exception, the FailException above included, is replaced by what
            // ParseException returns, and that returned exception, not the original, is what the
            // COM caller finally receives.
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                // Runs on success and on failure alike; passing wrapperException lets the exit
                // record show whether and how the call failed.
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            // Thrown outside the try block so the catch above cannot intercept it a second time
            // and the exit log has already been written.
            throw wrapperException;
        }
    }

    /// <summary>
    /// Boolean query exposed as an int out parameter, since the COM signature carries no bool.
    /// </summary>
    void Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(out int pAbortFlag)
    {
        // Preset so the out value is definitely assigned and reads 0, meaning not aborted,
        // whenever the call ends in an exception.
        pAbortFlag = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSCancel");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
            }

            // Main Body
            if (ICancelRef != null)
            {
                // Example: AbortFlag true gives 1 and false gives 0; no other values are produced.
                pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            // Same deferred rethrow as in abortRequest, after the exit log has recorded the
            // failure.
            throw wrapperException;
        }
    }

    /// <summary>
    /// Same pattern as abortRequest, but forwards a cancel request; both requests go to the same
    /// ICancel view of the inner object.
    /// </summary>
    void Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest()
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSCancel");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
            }

            // Main Body
            if (ICancelRef != null)
            {
                // Forwards only; whether a cancel after an abort has any effect is decided by the
                // inner object.
                ICancelRef.CancelRequest();
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    /// <summary>
    /// Mirrors getAbortFlag for the cancel flag, converting the inner bool to 1 or 0.
    /// </summary>
    void Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(out int pCancelFlag)
    {
        // Preset to 0 so a failed call reports the flag as not set.
        pCancelFlag = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSCancel");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
            }

            // Main Body
            if (ICancelRef != null)
            {
                // Example: CancelFlag true gives 1, false gives 0.
                pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "ICancelRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    // IMPLEMENTATION of IPMSDataAttributeFactory INTERFACE
    // Defines functionalities to create a data attribute.
    private /* IPMSDataAttributeFactory */ IDataAttributeFactory IDataAttributeFactoryRef
    {
        get
        {
            // Yields null when the inner object cannot create data attributes; createDataAttribute
            // turns that null into a FailException.
            return this.pureInnerObject as IDataAttributeFactory;
        }
    }

    // IMPLEMENTATION of IPMSDataAttributeFactory INTERFACE (UN-VIRTUALISED VERSION!)

    void Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(System.Int32 Tag, System.Int32 dorlelioRepresentation, System.Int32 dicomRepresentation, System.String type, ref System.Guid riid, out System.IntPtr ppIDataAttribute)
    {
        // Starts as a null pointer so a failed call hands the COM caller no interface.
        ppIDataAttribute = IntPtr.Zero;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
            }

            // Main Body
            System.Object pureObject = null;

            // The property is read twice, once here and once in the call below, each time
            // performing a fresh cast of the same inner object.
            if (IDataAttributeFactoryRef != null)
            {

                // Tag is cast from Int32 to uint; in the default unchecked context the bits are
                // kept, so a tag of -1 arrives as 4294967295, while both representation codes and
                // the type string pass through unchanged.
                pureObject = IDataAttributeFactoryRef.CreateDataAttribute((uint) Tag, dorlelioRepresentation,
					dicomRepresentation, type);
            }
            else
            {
                // The message names both the .NET and the COM interface; it is built from the
                // inner object's runtime type.
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IDataAttributeFactoryRef" + " or " + "IPMSDataAttributeFactoryRef");
			}

            // Converts the created .NET object into the interface pointer requested by riid and
            // writes it through the ref parameter; this runs inside the try, so a failure here is
            // logged and rethrown like any other.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref ppIDataAttribute);
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    // IMPLEMENTATION of IPMSDataAttributeValueFactory INTERFACE
    // Defines functionalities to create a data attribute value.
    private /* IPMSDataAttributeValueFactory */ IDataAttributeValueFactory IDataAttributeValueFactoryRef
    {
        get
        {
            // Yields null when the inner object cannot create data attribute values, which makes
            // createDataAttributeValue throw FailException.
            return this.pureInnerObject as IDataAttributeValueFactory;
        }
    }

    // IMPLEMENTATION of IPMSDataAttributeValueFactory INTERFACE (UN-VIRTUALISED VERSION!)

    void Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(System.Int32 dorlelioRepresentation, System.Int32 Tag, System.String type, ref System.Guid riid, out System.IntPtr ppIDataAttributeValue)
    {
        // Null pointer until the created value has been converted, so the caller gets no interface
        // on failure.
        ppIDataAttributeValue = IntPtr.Zero;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
            }

            // Main Body
            System.Object pureObject = null;

            if (IDataAttributeValueFactoryRef != null)
            {

                // The argument order here is representation first and tag second, the reverse of
                // createDataAttribute; the tag gets the same unchecked uint cast, so -1 becomes
                // 4294967295.
                pureObject = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint) Tag, type);
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IDataAttributeValueFactoryRef" + " or " + "IPMSDataAttributeValueFactoryRef");
			}

            // The result reaches the caller only as the interface selected by riid, through the
            // same conversion used by the other factory methods.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref ppIDataAttributeValue);
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    // IMPLEMENTATION of IPMSDataObjectFactory INTERFACE
    // Defines functionalities to create a data object.
    private /* IPMSDataObjectFactory */ IDataObjectFactory IDataObjectFactoryRef
    {
        get
        {
            // Yields null when the inner object cannot create data objects.
            return this.pureInnerObject as IDataObjectFactory;
        }
    }

    // IMPLEMENTATION of IPMSDataObjectFactory INTERFACE (UN-VIRTUALISED VERSION!)

    void Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(System.String type, ref System.Guid riid, out System.IntPtr ppIDataObject)
    {
        // Null pointer until a data object has been created and converted.
        ppIDataObject = IntPtr.Zero;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
            }

            // Main Body
            System.Object pureObject = null;

            if (IDataObjectFactoryRef != null)
            {

                // The type string is passed through unchanged; whatever the inner factory returns
                // becomes the result.
                pureObject = IDataObjectFactoryRef.CreateDataObject(type);
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IDataObjectFactoryRef" + " or " + "IPMSDataObjectFactoryRef");
			}

            // Hands the new data object out as the interface named by riid.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref ppIDataObject);
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    // IMPLEMENTATION of IPMSGetDataDictionary INTERFACE
    // Gets the data dictionary.
    private /* IPMSGetDataDictionary */ IGetDataDictionary IGetDataDictionaryRef
    {
        get
        {
            // Yields null when the inner object offers no data dictionary; both getDictionary and
            // getDataDictionaryId then throw FailException.
            return this.pureInnerObject as IGetDataDictionary;
        }
    }

    // IMPLEMENTATION of IPMSGetDataDictionary INTERFACE (UN-VIRTUALISED VERSION!)

    void Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref System.Guid riid, out System.IntPtr ppIDataDictionary)
    {
        // Null pointer until the dictionary has been converted to the requested interface.
        ppIDataDictionary = IntPtr.Zero;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
            }

            // Main Body
            System.Object pureObject = null;

            if (IGetDataDictionaryRef != null)
            {

                // Reads the inner object's Dictionary property and hands out whatever it returns;
                // the wrapper itself creates no dictionary.
                pureObject = IGetDataDictionaryRef.Dictionary;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IGetDataDictionaryRef" + " or " + "IPMSGetDataDictionaryRef");
			}

            // Converts the dictionary into the interface requested by riid.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref ppIDataDictionary);
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    /// <summary>
    /// Returns the three parts of the dictionary identifier as separate strings.
    /// </summary>
    void Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
    {
        // All three outputs start as null, so a caller that sees a failure also sees null strings.
        pbstrModality = pbstrVersion = pbstrIssuer = null;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
            }

            // Main Body
            if (IGetDataDictionaryRef != null)
            {
                // The three properties are read in this order, each through a fresh cast; if any
                // read throws, the exception is converted, logged and rethrown like the others.
                pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IGetDataDictionaryRef" + " or " + "IPMSGetDataDictionaryRef");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    // IMPLEMENTATION of IPMSPerformer INTERFACE
    // This interface allows one service object to control another one.
    // The service object can control the execution.
    // It is also able to list the execution status.
    // When the service ends, it outputs the result in a public output parameters interface.
    // The service object lifetime management is controlled by means of the IPMSComponent interface.
    private /* IPMSPerformer */ IPerformer IPerformerRef
    {
        get
        {
            // Yields null when the inner object is not a performer, in which case every
            // IPMSPerformer method throws FailException.
            return this.pureInnerObject as IPerformer;
        }
    }

    // IMPLEMENTATION of IPMSPerformer INTERFACE (UN-VIRTUALISED VERSION!)

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy()
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Forwards only; the wrapper's event adapters and their subscriptions are left as
                // they are by this call.
                IPerformerRef.Destroy();
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode()
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Forwards the switch to enabled mode; the resulting state is visible through
                // isDisabled.
                IPerformerRef.EnabledMode();
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode()
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Forwards the switch to disabled mode; isDisabled reports the resulting state
                // from the inner object.
                IPerformerRef.DisabledMode();
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume()
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Forwards the resume; no status check happens in the wrapper before the call.
                IPerformerRef.Resume();
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start()
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Forwards the start; any ordering with init or setStartValues is left to the
                // inner performer.
                IPerformerRef.Start();
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(System.Int32 mode)
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // The int is cast to PerformerRunMode without a range check, so any value, for
                // example 42, reaches the inner object as (PerformerRunMode)42.
                IPerformerRef.RunMode = (PerformerRunMode) mode;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(out System.Int32 pMode)
    {
        // Preset to 0 so a failed call still assigns the out value.
        pMode = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // The inverse cast returns the enum's underlying number, so a mode set through
                // setRunMode comes back as the same int when the inner object keeps it as given.
                pMode = (int) IPerformerRef.RunMode;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(out System.Int32 pCompletion)
    {
        // Preset to 0, which is also what a failed call reports.
        pCompletion = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Passed through as is; the wrapper does no scaling or clamping.
                pCompletion = IPerformerRef.Completion;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(out System.Int32 pProgress)
    {
        // Preset to 0, so a failed call reports no progress.
        pProgress = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Passed through as is from the inner performer.
                pProgress = IPerformerRef.Progress;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(out System.Int32 pFlag)
    {
        // Preset to 0, so a failed call reports not hanging.
        pFlag = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Example: IsHanging true gives 1, false gives 0.
                pFlag = IPerformerRef.IsHanging ? 1 : 0;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(out System.Int32 pFlag)
    {
        // Preset to 0, so a failed call reports not disabled.
        pFlag = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // Example: IsDisabled true gives 1, false gives 0.
                pFlag = IPerformerRef.IsDisabled ? 1 : 0;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(out System.Int32 pStatus)
    {
        // Preset to 0 so the out value is assigned even on failure.
        pStatus = 0;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
            }

            // Main Body
            if (IPerformerRef != null)
            {
                // The status enum is returned as its underlying number; the meaning of each value
                // is defined by PerformerStatus's declaration, not here.
                pStatus = (int) IPerformerRef.Status;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
    {
        // Null pointer until the output parameters have been converted.
        ppIDataObject = IntPtr.Zero;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
            }

            // Main Body
            System.Object pureObject = null;

            if (IPerformerRef != null)
            {
                // Reads the performer's output data object and hands it out without copying in the
                // wrapper.
                pureObject = IPerformerRef.OutParameters;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}

            // Converts the output object to the interface requested by riid.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref ppIDataObject);
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(ref System.Guid riid, out System.IntPtr ppIDataObject)
    {
        // Null pointer until the input parameters have been converted.
        ppIDataObject = IntPtr.Zero;
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
            }

            // Main Body
            System.Object pureObject = null;

            if (IPerformerRef != null)
            {
                // Reads the input data object, which setStartValues or init may have supplied
                // earlier.
                pureObject = IPerformerRef.InParameters;
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " +
					"IPerformerRef" + " ");
			}

            // Converts the input object to the interface requested by riid.
            ComUtils.returnPureAsRequestedCOMInterface(pureObject, riid, ref ppIDataObject);
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    /// <summary>
    /// Supplies input parameters, a starting progress value and a run mode in a single call.
    /// </summary>
    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(ref System.Guid riid, System.IntPtr pIDataObject, System.Int32 progress, System.Int32 mode)
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
            }

            // Main Body
            ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
            // The raw COM pointer is wrapped as a .NET object of the CPMSDataObject kind before
            // the inner performer sees it.
            System.Object inputParametersPure = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

            // Tested only after the pointer has been wrapped, so the wrapping runs even when the
            // inner object turns out not to be a performer.
            if (IPerformerRef != null)
            {
                // The `as` cast gives null when the wrapped object is not an IDataObject, so the
                // performer then receives null instead of the call failing here; progress passes
                // unchanged and mode gets the same unchecked enum cast as in setRunMode.
                IPerformerRef.SetStartValues(inputParametersPure as IDataObject, progress, (PerformerRunMode) mode);
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    /// <summary>
    /// Like setStartValues, but passes only the input data object.
    /// </summary>
    void Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(ref System.Guid riid, System.IntPtr pIDataObject)
    {
        System.Exception wrapperException = null;
        bool isEntryExitLoggingRequested = ComUtils.EntryExitLogging("IPMSPerformer");
        try
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
            }

            // Main Body
            ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
            // Wraps the incoming COM pointer as a CPMSDataObject, after riid has been checked
            // against the data object interface identifier.
            System.Object inputParametersPure = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");

            if (IPerformerRef != null)
            {
                // As in setStartValues, a wrapped object that is not an IDataObject reaches Init
                // as null.
                IPerformerRef.Init(inputParametersPure as IDataObject);
            }
            else
            {
                throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IPerformerRef" + " ");
			}
        }
        catch (System.Exception exception)
        {
            wrapperException = ComUtils.ParseException(exception);
        }
        finally
        {
            // Logging
            if (isEntryExitLoggingRequested)
            {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", wrapperException);
            }
        }

        // Exception to be raised (if exists)
        if (wrapperException != null)
        {
            throw wrapperException;
        }
    }

    // Events
    private void ConnectToPerformerNotify()
    {
        // Connects at most once: while performerConnected is true further calls do nothing, so the
        // inner object never has two adapters subscribed.
        if (!performerConnected)
        {
            // When the inner object does not raise performer events the cast yields null, nothing
            // is subscribed and the flag stays false.
            IPerformerEvents performerEvents = pureInnerObject as IPerformerEvents;
            if (performerEvents != null)
            {
                performerNotifyAdapter = new PerformerNotifyAdapter();
                // The adapter is created before it is subscribed, and the flag is set only after
                // the subscription.
                performerEvents.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                performerConnected = true;
            }
        }
    }

    private void DisconnectFromPerformerNotify()
    {
        // Disconnects only when connected and the adapter has no handlers left; while handlers
        // remain the subscription stays in place.
        if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null)
        {
            IPerformerEvents performerEvents = pureInnerObject as IPerformerEvents;
            if (performerEvents != null)
            {
                // Unsubscribes the same AdoptedEvent handler added in ConnectToPerformerNotify,
                // then drops the adapter so the next add creates a fresh one.
                performerEvents.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                performerNotifyAdapter = null;
                performerConnected = false;
            }
        }

        // Called on every remove, whether or not a disconnect took place.
        Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
    }

    /// <summary>
    /// Custom accessors: COM sinks attach through the source interfaces listed on the class,
    /// matched by event name, and the handlers are kept on the adapter rather than in a field of
    /// this class.
    /// </summary>
    public event COMPerformerEventHandler onPerformerChanged
    {
        add
        {
            // Connects first so the adapter exists before the handler is combined into it.
            ConnectToPerformerNotify();
            // Example: adding handlers A then B subscribes to the inner object only on A and
            // leaves the adapter's delegate as A+B.
            performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
        }
        remove
        {
            // Removal comes before the disconnect check: removing A from A+B leaves B and keeps
            // the subscription, while removing B afterwards leaves null and unsubscribes.
            performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)System.Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
            DisconnectFromPerformerNotify();
        }
    }

    private void ConnectToPerformerProgressNotify()
    {
        if (!progressConnected)
        {
            // Same at-most-once connection as for performer events, using the progress events
            // interface of the inner object.
            IPerformerProgressEvents performerEvents = pureInnerObject as IPerformerProgressEvents;
            if (performerEvents != null)
            {
                performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                // The adapter's AdoptedEvent is the only handler this wrapper places on the inner
                // object's progress event.
                performerEvents.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                progressConnected = true;
            }
        }
    }

    private void DisconnectFromPerformerProgressNotify()
    {
        // Unsubscribes only once the last progress handler has been removed from the adapter.
        if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null)
        {
            IPerformerProgressEvents performerEvents = pureInnerObject as IPerformerProgressEvents;
            if (performerEvents != null)
            {
                // Removes the same handler that was added on connect, then drops the adapter and
                // clears the flag.
                performerEvents.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                performerProgressNotifyAdapter = null;
                progressConnected = false;
            }
        }

        // Runs on every remove of a progress handler.
        Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
    }

    public event COMPerformerProgressEventHandler onPerformerProgressChanged
    {
        add
        {
            // Ensures the progress adapter exists before handlers are combined into it.
            ConnectToPerformerProgressNotify();
            // Example: two adds leave the adapter's delegate as A+B while the inner object still
            // holds one subscription.
            performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
        }
        remove
        {
            // Removing the last handler leaves null, which lets the disconnect below unsubscribe.
            performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)System.Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
            DisconnectFromPerformerProgressNotify();
        }
    }

    private void ConnectToUserProgressNotify()
    {
        if (!userProgressConnected)
        {
            // Same at-most-once connection for user progress events; without the interface nothing
            // is subscribed.
            IUserProgressEvents userEvents = pureInnerObject as IUserProgressEvents;
            if (userEvents != null)
            {
                userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                // This adapter is subscribed through innerDelegate and keeps its handlers in
                // UserProgressDelegate, unlike the other two adapters.
                userEvents.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                userProgressConnected = true;
            }
        }
    }

    private void DisconnectToUserProgressNotify()
    {
        // Disconnects only once no user progress handlers remain on the adapter.
        if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null)
        {
            IUserProgressEvents userEvents = pureInnerObject as IUserProgressEvents;
            if (userEvents != null)
            {
                // Removes the innerDelegate added on connect, then drops the adapter and clears
                // the flag.
                userEvents.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                userProgressNotifyAdapter = null;
                userProgressConnected = false;
            }
        }

        // Runs on every remove of a user progress handler.
        Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
    }

    public event COMUserProgressEventHandler onUserProgress
    {
        add
        {
            // Ensures the user progress adapter exists before combining handlers.
            ConnectToUserProgressNotify();
            userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
        }
        remove
        {
            // Removal comes before the disconnect check, so removing the last handler triggers the
            // unsubscribe.
            userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)System.Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
            DisconnectToUserProgressNotify();
        }
    }

    /// <summary>
    /// The performer type is looked up by its full name at run time rather than referenced at
    /// compile time.
    /// </summary>
    public CPMSDICOMMediaFieldServicePerformer()
    {
        try {
            Type type = null;

            // Power project: class 'FSPPerformer' is not known at compile time - always load from the 'connectivity' DLL
            type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.AcfieldService.FSPPerformer");

            // Only if the wrapper is instantiated from a COM context, the instance has to be created inside this wrapper
            // Otherwise the instance is created outside the wrapper by the COM2DOTNET mechanism and set as an object member
            if (ComUtils.callContextIsExternalCOMActivation()) {
                // Only under external COM activation is the resolved type instantiated here; in
                // other contexts this constructor leaves PureDotnetObject unset. A null type would
                // make CreateInstance throw ArgumentNullException, which the catch below handles.
                PureDotnetObject = System.Activator.CreateInstance(type);
            }
        } catch (System.Exception exception) {
            // Any failure, from type lookup or from creation, is logged and the exception returned
            // by LogUnexpectedError is thrown, so construction fails rather than returning a
            // wrapper.
            throw ComUtils.LogUnexpectedError(exception, true);
        }
    }
	/// <summary>
	/// Invoked when the assembly is registered for COM; the first identifier equals this class's
	/// Guid attribute, and true selects registration.
	/// </summary>
	[ComRegisterFunctionAttribute()]
	public static void COMRegisterFunction(Type type)
	{
        CustomRegistration.ComRegisterFunction(true, "{1B4ECA24-B208-11d3-8CCD-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
	}
	/// <summary>
	/// Invoked on unregistration; it makes the same call with false and the same identifiers and
	/// description.
	/// </summary>
	[ComUnregisterFunctionAttribute()]
	public static void COMUnregisterFunction(Type type)
	{
        CustomRegistration.ComRegisterFunction(false, "{1B4ECA24-B208-11d3-8CCD-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
	}
}

}
