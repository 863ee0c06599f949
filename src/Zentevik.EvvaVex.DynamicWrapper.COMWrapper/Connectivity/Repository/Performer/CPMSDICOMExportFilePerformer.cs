/*
 * Makes a .NET performer object usable from COM. The class is created through COM and forwards
 * each call on six COM interfaces to the matching .NET interface of the inner object it wraps. It
 * also passes three kinds of .NET events back to COM as connection-point events. Every forwarding
 * method follows the same sequence: an optional entry log, a cast of the inner object, the call or
 * a FailException, conversion of any exception by ComUtils.ParseException, an exit log that
 * records that exception, and then a rethrow. Outgoing objects become interface pointers for the
 * caller's riid, and incoming data-object pointers are wrapped by PureDotnetWrapperFactory. Each
 * event adapter is created by the first subscription and detached when its last handler is
 * removed.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Runtime.InteropServices;
    using global::System.ComponentModel;
    using global::System.Threading;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services;
    using global::Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl;
    using global::Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using global::Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer;
    using global::Zentevik.EvvaVex.Public.Exceptions;
    using global::Zentevik.EvvaVex.Public.Interfaces;
    using global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using global::Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using global::Zentevik.EvvaVex.Public.Interfaces.Job;
    using global::Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
    using global::Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
    using global::Zentevik.EvvaVex.Public.Interfaces.Services;
    using global::Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
    
    /// <summary>
    /// These attributes give the class its COM identity. The Guid is the CLSID, and the same string
    /// appears in both registration functions at the end of the class, so all three must change
    /// together. ComSourceInterfaces names three event interfaces as one NUL-separated string, and
    /// COM interop matches their methods by name to the onPerformerChanged,
    /// onPerformerProgressChanged and onUserProgress events below. ClassInterfaceType.None means no
    /// class interface is generated, so clients reach the object only through the interfaces it
    /// implements.
    /// </summary>
    [Guid("2433D083-AF0A-11d3-8CCC-00C04F9DE824")]
    [ComVisible(true)]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" + "\u0000" + "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5" + "\u0000" + "Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    [ProgId("CPMSDICOMExportFilePerformer.EVM")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CPMSDICOMExportFilePerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer {
        /// <summary>
        /// Receives the inner object's PerformerChanged event and holds the combined COM handlers.
        /// ConnectToPerformerNotify creates it, and it is set back to null once its handler list
        /// becomes empty.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter;
        /// <summary>
        /// True while performerNotifyAdapter is attached to the inner object. It stops a second
        /// attachment when more COM handlers are added.
        /// </summary>
        private bool performerConnected;
        /// <summary>
        /// Progress-event counterpart of performerNotifyAdapter, with the same lifetime rules.
        /// </summary>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;
        /// <summary>
        /// Guards performerProgressNotifyAdapter in the same way that performerConnected guards the
        /// performer adapter.
        /// </summary>
        private bool progressConnected;
        /// <summary>
        /// User-progress adapter. It holds its COM handlers in UserProgressDelegate rather than in
        /// ValueChangedDelegate.
        /// </summary>
        private UserProgressNotifyAdapter userProgressNotifyAdapter;
        /// <summary>
        /// True while userProgressNotifyAdapter is attached to the inner UserProgressChanged event.
        /// </summary>
        private bool userProgressConnected;
        /// <summary>
        /// Evaluated again on every access with an as-cast, so it yields null instead of throwing
        /// when the inner object lacks ICancel. Callers test it first and then read it a second
        /// time for the call itself.
        /// </summary>
        private Public.Interfaces.Job.ICancel ICancelRef {
            get { return pureInnerObject as Public.Interfaces.Job.ICancel; }
        }
        /// <summary>
        /// Forwards the abort request to the inner ICancel. If the inner object does not implement
        /// it, the FailException thrown below takes the same convert, log and rethrow path as any
        /// other failure.
        /// </summary>
        void IPMSCancel.abortRequest() {
            Exception parsedException = null;
            // Logging is decided once per call from the interface name, so the entry and exit log
            // calls either both run or neither does.
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
                }
                if (ICancelRef != null) {
                    ICancelRef.AbortRequest();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
            } catch (Exception exception) {
                // The converted exception, not the original one, is what the exit log records and
                // what the COM caller finally receives.
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", parsedException);
              }
            }
            // Rethrowing here, after the finally block, makes the exit log entry the last thing
            // written before the exception leaves the method.
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Reports the inner AbortFlag as a COM integer: true becomes 1 and false becomes 0.
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag) {
            // Starts at 0, so the out parameter still holds 0 if the call throws before the flag
            // is read.
            pAbortFlag = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
                }
                if (ICancelRef != null) {
                    pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Works like abortRequest but calls CancelRequest. Cancel and abort are separate requests
        /// on the inner object, and each has its own flag, read by getCancelFlag and getAbortFlag.
        /// </summary>
        void IPMSCancel.cancelRequest() {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
                }
                if (ICancelRef != null) {
                    ICancelRef.CancelRequest();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Reads CancelFlag and maps it to 1 or 0, the same encoding getAbortFlag uses.
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag) {
            pCancelFlag = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
                }
                if (ICancelRef != null) {
                    pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Inner object seen as IDataAttributeFactory, or null when it does not implement that
        /// interface.
        /// </summary>
        private IDataAttributeFactory IDataAttributeFactoryRef {
            get { return pureInnerObject as IDataAttributeFactory; }
        }
        
        /// <summary>
        /// Creates an attribute through the inner factory and returns it as the COM interface that
        /// riid names. The signed Tag is reinterpreted as uint: in the default unchecked context,
        /// -1 arrives as 4294967295 (0xFFFFFFFF), and non-negative tags pass through unchanged.
        /// Both representation integers and the type string are forwarded exactly as received.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute) {
            // This zero is what ppIDataAttribute holds if anything throws before
            // returnPureAsRequestedCOMInterface writes the pointer.
            ppIDataAttribute = IntPtr.Zero;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                // Holds the .NET result until it is converted. It is typed object because the
                // conversion helper takes any result.
                object outParam = null;
                if (IDataAttributeFactoryRef != null) {
                    outParam = (IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type));
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                // Turns the .NET result into a pointer to the interface identified by riid and
                // stores it in ppIDataAttribute. A failure here goes through the same convert, log
                // and rethrow path.
                ComUtils.returnPureAsRequestedCOMInterface(outParam, riid, ref ppIDataAttribute);
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Inner object seen as IDataAttributeValueFactory, or null when it does not implement that
        /// interface.
        /// </summary>
        private IDataAttributeValueFactory IDataAttributeValueFactoryRef {
            get { return pureInnerObject as IDataAttributeValueFactory; }
        }
        
        /// <summary>
        /// The parameter order differs from createDataAttribute: the representation comes first and
        /// the tag second, and the call to CreateDataAttributeValue keeps that order. The tag gets
        /// the same unchecked int-to-uint reinterpretation, so -1 again becomes 0xFFFFFFFF.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue) {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                object outParam = null;
                if (IDataAttributeValueFactoryRef != null) {
                    outParam = (IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type));
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                // Writes the new value object into ppIDataAttributeValue as the interface riid
                // asks for.
                ComUtils.returnPureAsRequestedCOMInterface(outParam, riid, ref ppIDataAttributeValue);
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Inner object seen as IDataObjectFactory, or null when it does not implement that
        /// interface.
        /// </summary>
        private IDataObjectFactory IDataObjectFactoryRef {
            get { return pureInnerObject as IDataObjectFactory; }
        }
        
        /// <summary>
        /// Asks the inner factory for a data object of the given type and hands it out as riid's
        /// interface. The type string is passed on without any check here.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject) {
            ppIDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                object outParam = null;
                if (IDataObjectFactoryRef != null) {
                    outParam = (IDataObjectFactoryRef.CreateDataObject(type));
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                ComUtils.returnPureAsRequestedCOMInterface(outParam, riid, ref ppIDataObject);
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Inner object seen as IGetDataDictionary. Both getDictionary and getDataDictionaryId
        /// depend on it.
        /// </summary>
        private IGetDataDictionary IGetDataDictionaryRef {
            get { return pureInnerObject as IGetDataDictionary; }
        }
        
        /// <summary>
        /// Reads the inner Dictionary property and returns it as riid's interface. The pointer
        /// stays zero if the inner object lacks IGetDataDictionary or if the conversion throws.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary) {
            ppIDataDictionary = IntPtr.Zero;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                object outParam = null;
                if (IGetDataDictionaryRef != null) {
                    outParam = (IGetDataDictionaryRef.Dictionary);
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                ComUtils.returnPureAsRequestedCOMInterface(outParam, riid, ref ppIDataDictionary);
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Returns three identifying strings read one after another from separate properties of the
        /// same inner interface.
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality) {
            // All three start as null. If a later property read throws, the earlier out parameters
            // may already hold values when the exception is rethrown.
            pbstrVersion = pbstrIssuer = pbstrModality = null;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (IGetDataDictionaryRef != null) {
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Inner object seen as IPerformer. Every IPMSPerformer method below goes through it, so an
        /// inner object without IPerformer makes all of them throw FailException.
        /// </summary>
        private Public.Interfaces.Job.Performer.IPerformer IPerformerRef {
            get { return pureInnerObject as Public.Interfaces.Job.Performer.IPerformer; }
        }
        
        /// <summary>
        /// Forwards Destroy to the inner performer. The wrapper changes none of its own fields
        /// here, so any event adapters stay attached until their handlers are removed.
        /// </summary>
        void IPMSPerformer.destroy() {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
                }
                if (IPerformerRef != null) {
                    IPerformerRef.Destroy();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Switches the inner performer to enabled mode. Whether it is disabled is not tracked by
        /// the wrapper but read from the inner IsDisabled by isDisabled.
        /// </summary>
        void IPMSPerformer.enabledMode() {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
                }
                if (IPerformerRef != null) {
                    IPerformerRef.EnabledMode();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Counterpart of enabledMode. After this call, isDisabled reports whatever the inner
        /// performer now exposes.
        /// </summary>
        void IPMSPerformer.disabledMode() {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
                }
                if (IPerformerRef != null) {
                    IPerformerRef.DisabledMode();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Forwards Resume to the inner performer without checking its state first.
        /// </summary>
        void IPMSPerformer.resume() {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
                }
                if (IPerformerRef != null) {
                    IPerformerRef.Resume();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Forwards Start to the inner performer. Any required prior calls such as init are up to
        /// the inner object to enforce.
        /// </summary>
        void IPMSPerformer.start() {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
                }
                if (IPerformerRef != null) {
                    IPerformerRef.Start();
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// The COM integer is cast straight to PerformerRunMode. C# enum casts do not validate, so
        /// a number with no named member reaches the inner RunMode setter unchanged.
        /// </summary>
        void IPMSPerformer.setRunMode(int mode) {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
                }
                if (IPerformerRef != null) {
                    IPerformerRef.RunMode = ((PerformerRunMode)mode);
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Inverse of setRunMode: it returns the enum's underlying value, so setting 2 and then
        /// reading it gives 2 if the inner performer keeps the value.
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode) {
            pMode = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
                }
                if (IPerformerRef != null) {
                    pMode = (int)IPerformerRef.RunMode;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Passes the inner Completion integer through unchanged. No range is imposed here.
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion) {
            pCompletion = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
                }
                if (IPerformerRef != null) {
                    pCompletion = IPerformerRef.Completion;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Passes the inner Progress integer through unchanged. setStartValues is the other place
        /// where a progress value crosses this wrapper.
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress) {
            pProgress = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
                }
                if (IPerformerRef != null) {
                    pProgress = IPerformerRef.Progress;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Maps the inner IsHanging flag to 1 or 0 for COM.
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag) {
            pFlag = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
                }
                if (IPerformerRef != null) {
                    pFlag = IPerformerRef.IsHanging ? 1 : 0;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Maps the inner IsDisabled flag to 1 or 0, the same encoding as the other flag getters.
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag) {
            pFlag = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
                }
                if (IPerformerRef != null) {
                    pFlag = IPerformerRef.IsDisabled ? 1 : 0;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Returns the underlying integer of the inner Status enum.
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus) {
            pStatus = 0;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
                }
                if (IPerformerRef != null) {
                    pStatus = (int)IPerformerRef.Status;
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Returns the inner performer's OutParameters data object as the interface riid names.
        /// getInParameters does the same for InParameters.
        /// </summary>
        void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject) {
            ppIDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
                }
                object outParam = null;
                if (IPerformerRef != null) {
                    outParam = (IPerformerRef.OutParameters);
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                ComUtils.returnPureAsRequestedCOMInterface(outParam, riid, ref ppIDataObject);
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Returns the inner InParameters object through the same riid-driven conversion as
        /// getOutParameters.
        /// </summary>
        void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject) {
            ppIDataObject = IntPtr.Zero;
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
                }
                object outParam = null;
                if (IPerformerRef != null) {
                    outParam = (IPerformerRef.InParameters);
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                ComUtils.returnPureAsRequestedCOMInterface(outParam, riid, ref ppIDataObject);
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Gives the inner performer a .NET view of a COM data object, together with a progress
        /// value and a run mode. The steps run in a fixed order: the riid check, then wrapping,
        /// then the IPerformer test. A wrong riid therefore fails before the pointer is wrapped.
        /// </summary>
        void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode) {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
                }
                // riid is checked against ComUtils.IPMSDataObjectGuid. An exception raised here is
                // inside the try, so it is converted, logged and rethrown like any other failure.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // Wraps the raw COM pointer using the wrapper name CPMSDataObject. This happens
                // even when the inner object turns out not to support IPerformer.
                object dataObjectWrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null) {
                    // If the wrapper does not implement IDataObject, the as-cast yields null and
                    // the inner performer receives null. mode gets the same unvalidated enum cast
                    // as in setRunMode.
                    IPerformerRef.SetStartValues(dataObjectWrapper as Public.Interfaces.DataAccess.DataObject.IDataObject, progress, (PerformerRunMode)mode);
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Uses the same riid check and wrapping as setStartValues, but forwards only the data
        /// object, to IPerformer.Init.
        /// </summary>
        void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject) {
            Exception parsedException = null;
            bool logging = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (logging) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
                }
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object dataObjectWrapper = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null) {
                    IPerformerRef.Init(dataObjectWrapper as Public.Interfaces.DataAccess.DataObject.IDataObject);
                } else throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
            } catch (Exception exception) {
                parsedException = ComUtils.ParseException(exception);
            } finally {
              if (logging) {
                ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", parsedException);
              }
            }
            if (parsedException != null) throw parsedException;
        }
        
        /// <summary>
        /// Attaches only once. The first handler added creates the adapter and hooks its
        /// AdoptedEvent to the inner PerformerChanged event, and later calls do nothing while
        /// performerConnected is true. If the inner object does not implement IPerformerEvents, no
        /// adapter is created and the flag stays false.
        /// </summary>
        void ConnectToPerformerNotify() {
            if (!performerConnected) {
                Public.Interfaces.Job.Performer.IPerformerEvents source = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
                if (source != null) {
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    source.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }
            }
        }
        
        /// <summary>
        /// Detaches only when connected and the adapter's handler list is empty. For example, after
        /// two COM sinks are added, removing one leaves the subscription in place, and removing the
        /// second drops it and nulls the adapter.
        /// </summary>
        void DisconnectFromPerformerNotify() {
            if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null) {
                Public.Interfaces.Job.Performer.IPerformerEvents source = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerEvents;
                if (source != null) {
                    source.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Runs on every removal, whether or not the subscription was actually dropped.
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }
        
        /// <summary>
        /// Handlers are stored on the adapter rather than in a field of this class. That is why the
        /// adapter must exist before a handler is combined into it.
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged {
            add {
                // Connecting first is required because the adapter that the next line writes to is
                // created there.
                this.ConnectToPerformerNotify();
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
            }
            remove {
                // Delegate.Remove returns null once the last handler is gone. That null is the
                // condition DisconnectFromPerformerNotify tests, so the removal has to come before
                // the disconnect call.
                performerNotifyAdapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(performerNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerNotify();
            }
        }
        
        /// <summary>
        /// Progress-event counterpart of ConnectToPerformerNotify. It attaches to
        /// PerformerProgressChanged once and records this in progressConnected.
        /// </summary>
        void ConnectToPerformerProgressNotify() {
            if (!progressConnected) {
                Public.Interfaces.Job.Performer.IPerformerProgressEvents source = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (source != null) {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    source.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }
        
        /// <summary>
        /// Detaches from PerformerProgressChanged only after the last progress handler has been
        /// removed, then clears the adapter and the flag.
        /// </summary>
        void DisconnectFromPerformerProgressNotify() {
            if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null) {
                Public.Interfaces.Job.Performer.IPerformerProgressEvents source = pureInnerObject as Public.Interfaces.Job.Performer.IPerformerProgressEvents;
                if (source != null) {
                    source.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }
            }
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }
        
        /// <summary>
        /// Follows the same add and remove order as onPerformerChanged: connect before combining,
        /// and remove before disconnecting.
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged {
            add {
                this.ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
            }
            remove {
                performerProgressNotifyAdapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(performerProgressNotifyAdapter.ValueChangedDelegate, value);
                DisconnectFromPerformerProgressNotify();
            }
        }
        
        /// <summary>
        /// Subscribes the adapter's innerDelegate, rather than an AdoptedEvent member, to the inner
        /// UserProgressChanged event, still only once per connection.
        /// </summary>
        void ConnectToUserProgressNotify() {
            if (!userProgressConnected) {
                Public.Interfaces.Job.IUserProgressEvents source = pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
                if (source != null) {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    source.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }
        
        /// <summary>
        /// Uses the same rule as the other disconnect methods but tests UserProgressDelegate. It
        /// also suggests a cleanup on every call.
        /// </summary>
        void DisconnectToUserProgressNotify() {
            if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null) {
                Public.Interfaces.Job.IUserProgressEvents source = pureInnerObject as Public.Interfaces.Job.IUserProgressEvents;
                if (source != null) {
                    source.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
            Zentevik.EvvaVex.Private.Base.Utilities.GarbageCollector.SuggestCleanup();
        }
        
        /// <summary>
        /// Keeps the same ordering rules as the other two events, applied to the user-progress
        /// adapter's UserProgressDelegate.
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress {
            add {
                this.ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
            }
            remove {
                userProgressNotifyAdapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(userProgressNotifyAdapter.UserProgressDelegate, value);
                DisconnectToUserProgressNotify();
            }
        }
        
        /// <summary>
        /// Resolves the inner .NET type by its full name on every construction, but creates an
        /// instance only when ComUtils reports an external COM activation; otherwise
        /// PureDotnetObject is left as it was. Any exception, such as one from Activator when
        /// refType is null under external activation, is passed to ComUtils.LogUnexpectedError, and
        /// the exception it returns is thrown, so construction fails for the caller.
        /// </summary>
        public CPMSDICOMExportFilePerformer() {
            try {
                Type refType = null;
                refType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");
                if (ComUtils.callContextIsExternalCOMActivation()) {
                    // Passing null for both the argument and activation-attribute arrays selects
                    // refType's public parameterless constructor.
                    PureDotnetObject = Activator.CreateInstance(refType, null, null);
                }
            } catch (Exception exception) {
                Exception exceptionToBeLogged = ComUtils.LogUnexpectedError(exception, true);
                throw exceptionToBeLogged;
            }
        }
        
        /// <summary>
        /// Called when the assembly is registered for COM. It passes true together with this
        /// class's CLSID string and further fixed values to CustomRegistration.
        /// </summary>
        [ComRegisterFunction()]
        public static void COMRegisterFunction(Type type) {
            CustomRegistration.ComRegisterFunction(true, "{2433D083-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
        
        /// <summary>
        /// Makes the same call as COMRegisterFunction with only the flag set to false, so
        /// registration and unregistration stay symmetric as long as both string sets match.
        /// </summary>
        [ComUnregisterFunction()]
        public static void COMUnregisterFunction(Type type) {
            CustomRegistration.ComRegisterFunction(false, "{2433D083-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
    }
}
