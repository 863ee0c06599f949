using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer {

    /// <summary>
    ///   <para>It realizes the coclass CPMSDeleteMODPerformer.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]
    [ComVisible(true)]
    [ProgId("CPMSDeleteMODPerformer.EVM")]
    [Guid("2433D08D-AF0A-11d3-8CCC-00C04F9DE824")]
    public class CPMSDeleteMODPerformer : ComBaseWrapper, IPMSCancel, IPMSDataAttributeFactory, IPMSDataAttributeValueFactory, IPMSDataObjectFactory, IPMSGetDataDictionary, IPMSPerformer {
        // The private properties of this class, which allow easy access to the strong typed adopted com object
        ICancel ICancelRef => pureInnerObject as ICancel;
        /// <summary>
        /// Each of these properties repeats the as-cast on every read and caches nothing, so a
        /// method that null-checks one and then calls through it casts twice. The result is null
        /// whenever pureInnerObject does not implement that interface, and every caller below turns
        /// that null into a FailException instead of calling through it.
        /// </summary>
        IDataAttributeFactory IDataAttributeFactoryRef => pureInnerObject as IDataAttributeFactory;
        IDataAttributeValueFactory IDataAttributeValueFactoryRef => pureInnerObject as IDataAttributeValueFactory;
        IDataObjectFactory IDataObjectFactoryRef => pureInnerObject as IDataObjectFactory;
        IGetDataDictionary IGetDataDictionaryRef => pureInnerObject as IGetDataDictionary;
        IPerformer IPerformerRef => pureInnerObject as IPerformer;

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.ICancel"/></para>
        /// </summary>
        void IPMSCancel.abortRequest() {
            // Holds the converted failure outside the catch block so that it can be thrown only
            // after the finally block has written the exit log; the same local is used the same
            // way in every forwarding method of this class.
            Exception exceptionToCommunicate = null;
            // ComUtils.EntryExitLogging is asked once per call with the interface name, and the
            // answer is kept in a local so entry and exit lines are either both written or both
            // skipped, even if the logging setting changes while the call runs.
            bool loggingOn = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest");
                }
                // The interface check sits inside the try, so the FailException for an unsupported
                // interface takes the same path as a failure raised by the inner object: it is
                // converted, recorded in the exit log and rethrown.
                if (ICancelRef != null) {
                    ICancelRef.AbortRequest();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            } catch (Exception e) {
                // Catching Exception routes every failure, including the FailException above,
                // through ComUtils.ParseException; the caller receives whatever that method
                // returns, which need not be the original exception object.
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    // The converted exception, or null on success, goes to the exit log, so each
                    // logged call records its outcome next to its name.
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", exceptionToCommunicate);
                }
            }
            // Throwing here rather than inside the catch guarantees that the exit log line has
            // already been written by the time the exception reaches the COM caller.
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.ICancel.AbortFlag"/></para>
        /// </summary>
        void IPMSCancel.getAbortFlag(out int pAbortFlag) {
            // The out parameter is assigned first because C# requires it on every path out of the
            // method, and a failure before the read below leaves it at 0.
            pAbortFlag = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag");
                }
                if (ICancelRef != null) {
                    // The inner object's boolean becomes an integer for the COM side: true gives 1
                    // and false gives 0, so an AbortFlag of true reads back as 1.
                    pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.ICancel"/></para>
        /// </summary>
        void IPMSCancel.cancelRequest() {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest");
                }
                if (ICancelRef != null) {
                    // The wrapper only forwards the request and returns; it records no flag of its
                    // own, so what getCancelFlag later reports comes entirely from the inner
                    // object.
                    ICancelRef.CancelRequest();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.ICancel.CancelFlag"/></para>
        /// </summary>
        void IPMSCancel.getCancelFlag(out int pCancelFlag) {
            pCancelFlag = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSCancel");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag");
                }
                if (ICancelRef != null) {
                    // Same conversion as getAbortFlag: a CancelFlag of true reads back as 1, false
                    // as 0.
                    pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }


        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory"/></para>
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out IntPtr ppIDataAttribute) {
            // The pointer starts as IntPtr.Zero so it holds nothing else when the interface check
            // or the factory call fails before the conversion below fills it.
            ppIDataAttribute = IntPtr.Zero;
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
                }
                object returnValue = null;
                if (IDataAttributeFactoryRef != null) {
                    // The COM side passes Tag as a signed int while the inner factory takes uint;
                    // in the default unchecked context the cast keeps the 32-bit pattern, so a tag
                    // passed as -1 arrives as 4294967295 and a tag with the top bit set keeps that
                    // bit. The two representation values and the type string are forwarded
                    // unchanged.
                    returnValue = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
                }
                // The created attribute is returned as the interface the caller named in riid:
                // ComUtils.returnPureAsRequestedCOMInterface writes the pointer into
                // ppIDataAttribute, and because this call is inside the try, a failure there is
                // converted and logged like one from the factory.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttribute);
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }


        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory"/></para>
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out IntPtr ppIDataAttributeValue) {
            ppIDataAttributeValue = IntPtr.Zero;
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
                }
                object returnValue = null;
                if (IDataAttributeValueFactoryRef != null) {
                    // Arguments go through in the order this method receives them, representation
                    // first and tag second, which is the reverse of createDataAttribute's
                    // tag-first order; keep each pair aligned when either signature changes. The
                    // tag gets the same unchecked int-to-uint cast as there.
                    returnValue = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
                }
                // The new value object is handed back through the caller's riid exactly as the
                // attribute is in createDataAttribute.
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataAttributeValue);
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }


        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory"/></para>
        /// </summary>
        void IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out IntPtr ppIDataObject) {
            ppIDataObject = IntPtr.Zero;
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSDataObjectFactory");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject");
                }
                object returnValue = null;
                if (IDataObjectFactoryRef != null) {
                    // The type string is passed as received, so any check on a null or empty value
                    // is left to the inner factory; the resulting data object is then returned
                    // through riid like the other factory results.
                    returnValue = IDataObjectFactoryRef.CreateDataObject(type);
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }


        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary"/></para>
        /// </summary>
        void IPMSGetDataDictionary.getDictionary(ref Guid riid, out IntPtr ppIDataDictionary) {
            ppIDataDictionary = IntPtr.Zero;
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary");
                }
                object returnValue = null;
                if (IGetDataDictionaryRef != null) {
                    // Here the object comes from a property read rather than a factory call, yet
                    // it is returned through the same riid-based pointer conversion below.
                    returnValue = IGetDataDictionaryRef.Dictionary;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataDictionary);
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary.DataDictionaryIdVersion"/></para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary.DataDictionaryIdIssuer"/></para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary.DataDictionaryIdModality"/></para>
        /// </summary>
        void IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality) {
            // All three strings start as null, so each holds null on any path that does not reach
            // the reads below.
            pbstrVersion = default(string);
            pbstrIssuer = default(string);
            pbstrModality = default(string);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSGetDataDictionary");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
                }
                if (IGetDataDictionaryRef != null) {
                    // The three parts of the dictionary id are read one after another from the
                    // inner object; if a later read throws, the earlier out values are already
                    // assigned, but the method still ends by throwing the converted exception.
                    pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                    pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                    pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer"/></para>
        /// </summary>
        void IPMSPerformer.destroy() {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy");
                }
                if (IPerformerRef != null) {
                    // Only the inner object is told to tear down; this wrapper's event adapters
                    // and their subscriptions are not touched here and are detached only through
                    // the event remove accessors further down.
                    IPerformerRef.Destroy();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.EnabledMode"/></para>
        /// </summary>
        void IPMSPerformer.enabledMode() {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode");
                }
                if (IPerformerRef != null) {
                    // Takes no argument and returns nothing; the matching state is read through
                    // isDisabled, which reports the inner object's IsDisabled flag as 0 or 1.
                    IPerformerRef.EnabledMode();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.DisabledMode"/></para>
        /// </summary>
        void IPMSPerformer.disabledMode() {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode");
                }
                if (IPerformerRef != null) {
                    // Counterpart of enabledMode, forwarded the same way with no argument and no
                    // result.
                    IPerformerRef.DisabledMode();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.Resume"/></para>
        /// </summary>
        void IPMSPerformer.resume() {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume");
                }
                if (IPerformerRef != null) {
                    // No state check is made in the wrapper before forwarding, so a resume call in
                    // any state reaches the inner object's Resume.
                    IPerformerRef.Resume();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.Start"/></para>
        /// </summary>
        void IPMSPerformer.start() {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start");
                }
                if (IPerformerRef != null) {
                    // The wrapper imposes no order between start and init, setStartValues or
                    // setRunMode; any required sequence is up to the inner object.
                    IPerformerRef.Start();
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.RunMode"/></para>
        /// </summary>
        void IPMSPerformer.setRunMode(int mode) {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode");
                }
                if (IPerformerRef != null) {
                    // The int is cast to PerformerRunMode without a range check; a C# enum cast
                    // accepts any int, so a value outside the declared members, say 7, still
                    // reaches the inner object as (PerformerRunMode)7.
                    IPerformerRef.RunMode = (PerformerRunMode)mode;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.RunMode"/></para>
        /// </summary>
        void IPMSPerformer.getRunMode(out int pMode) {
            pMode = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode");
                }
                if (IPerformerRef != null) {
                    // Reverse of setRunMode: the enum is returned as its integer value, so a mode
                    // set as 2 reads back as 2.
                    pMode = (int)IPerformerRef.RunMode;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.Completion"/></para>
        /// </summary>
        void IPMSPerformer.getCompletion(out int pCompletion) {
            pCompletion = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion");
                }
                if (IPerformerRef != null) {
                    // Completion is copied through as an int with no scaling or clamping.
                    pCompletion = IPerformerRef.Completion;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.Progress"/></para>
        /// </summary>
        void IPMSPerformer.getProgress(out int pProgress) {
            pProgress = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress");
                }
                if (IPerformerRef != null) {
                    // Progress is copied unchanged as well; setStartValues below is the call that
                    // passes an initial progress value in.
                    pProgress = IPerformerRef.Progress;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.IsHanging"/></para>
        /// </summary>
        void IPMSPerformer.isHanging(out int pFlag) {
            pFlag = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging");
                }
                if (IPerformerRef != null) {
                    // IsHanging true becomes 1 and false 0, the same mapping as the other flag
                    // getters in this class.
                    pFlag = IPerformerRef.IsHanging ? 1 : 0;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.IsDisabled"/></para>
        /// </summary>
        void IPMSPerformer.isDisabled(out int pFlag) {
            pFlag = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled");
                }
                if (IPerformerRef != null) {
                    // Same boolean-to-int mapping; 1 means the inner object's IsDisabled is true.
                    pFlag = IPerformerRef.IsDisabled ? 1 : 0;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.Status"/></para>
        /// </summary>
        void IPMSPerformer.getStatus(out int pStatus) {
            pStatus = default(int);
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus");
                }
                if (IPerformerRef != null) {
                    // Status is an enum on the inner side and is returned as its integer value,
                    // with no mapping table in between.
                    pStatus = (int)IPerformerRef.Status;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.OutParameters"/></para>
        /// </summary>
        void IPMSPerformer.getOutParameters(ref Guid riid, out IntPtr ppIDataObject) {
            ppIDataObject = IntPtr.Zero;
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters");
                }
                object returnValue = null;
                if (IPerformerRef != null) {
                    // The output data object is a property of the inner performer; it is returned
                    // through the caller's riid like the factory results, and a null value is
                    // still handed to returnPureAsRequestedCOMInterface, which decides what
                    // pointer results.
                    returnValue = IPerformerRef.OutParameters;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.InParameters"/></para>
        /// </summary>
        void IPMSPerformer.getInParameters(ref Guid riid, out IntPtr ppIDataObject) {
            ppIDataObject = IntPtr.Zero;
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters");
                }
                object returnValue = null;
                if (IPerformerRef != null) {
                    // InParameters is returned through the same riid conversion as OutParameters;
                    // the wrapper does not compare it with the object given to init or
                    // setStartValues.
                    returnValue = IPerformerRef.InParameters;
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
                ComUtils.returnPureAsRequestedCOMInterface(returnValue, riid, ref ppIDataObject);
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.SetStartValues"/></para>
        /// </summary>
        void IPMSPerformer.setStartValues(ref Guid riid, IntPtr pIDataObject, int progress, int mode) {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues");
                }
                // Incoming pointers are accepted only as the data object interface: riid is
                // checked against ComUtils.IPMSDataObjectGuid before the pointer is used, so a
                // mismatched id fails before any wrapper is built.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                // The raw COM pointer is turned into a .NET object by PureDotnetWrapperFactory
                // under the name CPMSDataObject; this happens before the IPerformerRef check, so
                // the wrapper is obtained even when the call then fails for an unsupported
                // interface.
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null) {
                    // The as-cast yields null if the wrapper does not implement IDataObject, and
                    // that null is passed on; progress is forwarded as received and mode gets the
                    // same unchecked enum cast as in setRunMode.
                    IPerformerRef.SetStartValues(dataObject as IDataObject, progress, (PerformerRunMode)mode);
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer.Init"/></para>
        /// </summary>
        void IPMSPerformer.init(ref Guid riid, IntPtr pIDataObject) {
            Exception exceptionToCommunicate = null;
            bool loggingOn = ComUtils.EntryExitLogging("IPMSPerformer");
            try {
                if (loggingOn) {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init");
                }
                // Same id check and pointer unwrapping as setStartValues, in the same order, so a
                // wrong riid fails before the pointer is wrapped.
                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
                object dataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                if (IPerformerRef != null) {
                    // init hands over only the data object; unlike setStartValues it carries no
                    // progress or run mode.
                    IPerformerRef.Init(dataObject as IDataObject);
                } else {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
                }
            } catch (Exception e) {
                exceptionToCommunicate = ComUtils.ParseException(e);
            } finally {
                if (loggingOn) {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", exceptionToCommunicate);
                }
            }
            if (exceptionToCommunicate != null) {
                throw exceptionToCommunicate;
            }
        }


        /// <summary>
        /// Relays the inner object's PerformerChanged to COM handlers of onPerformerChanged; it is
        /// created on the first subscription and set back to null when the last handler is removed.
        /// </summary>
        private PerformerNotifyAdapter performerNotifyAdapter;

        /// <summary>
        /// True while the adapter's AdoptedEvent is attached to the inner object, which stops a
        /// later subscription from creating and attaching a second adapter.
        /// </summary>
        private bool performerConnected;

        /// <summary>
        /// Called on every add: the first call casts pureInnerObject to IPerformerEvents, creates
        /// the adapter and attaches its AdoptedEvent, while later calls see the flag and return, so
        /// the inner object is subscribed once however many COM handlers join.
        /// </summary>
        private void ConnectToPerformerNotify() {
            if (!performerConnected) {
                var eventSource = pureInnerObject as IPerformerEvents;
                // When the inner object does not raise these events, no adapter is created and the
                // flag stays false.
                if (eventSource != null) {
                    performerNotifyAdapter = new PerformerNotifyAdapter();
                    eventSource.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
                    performerConnected = true;
                }
            }
        }

        private void DisconnectFromPerformerNotify() {
            // Detaches only when the adapter's handler list is empty, which happens after
            // Delegate.Remove has taken out the last handler and returned null. With two handlers
            // attached, the first remove leaves one and keeps the subscription; the second empties
            // the list and unsubscribes.
            if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null) {
                var eventSource = pureInnerObject as IPerformerEvents;
                if (eventSource != null) {
                    eventSource.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
                    // Clearing the adapter and the flag together lets the next add start over with
                    // a new adapter and a new subscription on the inner object.
                    performerNotifyAdapter = null;
                    performerConnected = false;
                }
            }
            // Runs on every remove, whether or not anything was detached above.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents"/></para>
        /// </summary>
        public event COMPerformerEventHandler onPerformerChanged {
            add {
                ConnectToPerformerNotify();
                // The adapter is read only after ConnectToPerformerNotify so it is the one
                // attached to the inner object; Delegate.Combine with a null list simply returns
                // the new handler, so the first subscriber needs no special case.
                var adapter = performerNotifyAdapter;
                adapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Combine(adapter.ValueChangedDelegate, value);
            }
            remove {
                var adapter = performerNotifyAdapter;
                // The handler leaves the list before DisconnectFromPerformerNotify runs, because
                // that method unsubscribes only once the list has become null.
                adapter.ValueChangedDelegate = (COMPerformerEventHandler)Delegate.Remove(adapter.ValueChangedDelegate, value);
                DisconnectFromPerformerNotify();
            }
        }


        /// <summary>
        /// Same lifecycle as performerNotifyAdapter, here for the inner object's
        /// PerformerProgressChanged and the onPerformerProgressChanged event.
        /// </summary>
        private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;

        /// <summary>
        /// Kept separate from performerConnected, so progress and change subscriptions attach and
        /// detach independently of each other.
        /// </summary>
        private bool progressConnected;

        /// <summary>
        /// Mirrors ConnectToPerformerNotify against IPerformerProgressEvents: one adapter and one
        /// subscription however many progress handlers are added.
        /// </summary>
        private void ConnectToPerformerProgressNotify() {
            if (!progressConnected) {
                var eventSource = pureInnerObject as IPerformerProgressEvents;
                if (eventSource != null) {
                    performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    eventSource.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
                    progressConnected = true;
                }
            }
        }

        private void DisconnectFromPerformerProgressNotify() {
            // Unsubscribes only when no progress handler remains in the adapter's list, then
            // clears adapter and flag for a later fresh start.
            if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null) {
                var eventSource = pureInnerObject as IPerformerProgressEvents;
                if (eventSource != null) {
                    eventSource.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
                    performerProgressNotifyAdapter = null;
                    progressConnected = false;
                }
            }
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents"/></para>
        /// </summary>
        public event COMPerformerProgressEventHandler onPerformerProgressChanged {
            // Connects before editing the list, and the remove accessor edits the list before
            // disconnecting, the same ordering as onPerformerChanged, so the adapter exists
            // whenever its list is changed.
            add {
                ConnectToPerformerProgressNotify();
                var adapter = performerProgressNotifyAdapter;
                adapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Combine(adapter.ValueChangedDelegate, value);
            }
            remove {
                var adapter = performerProgressNotifyAdapter;
                adapter.ValueChangedDelegate = (COMPerformerProgressEventHandler)Delegate.Remove(adapter.ValueChangedDelegate, value);
                DisconnectFromPerformerProgressNotify();
            }
        }


        /// <summary>
        /// Relay for the inner object's UserProgressChanged; unlike the two adapters above it
        /// attaches its innerDelegate to the inner object and keeps the COM handlers in
        /// UserProgressDelegate.
        /// </summary>
        private UserProgressNotifyAdapter userProgressNotifyAdapter;

        /// <summary>
        /// True while innerDelegate is attached, so repeated adds do not subscribe twice.
        /// </summary>
        private bool userProgressConnected;

        /// <summary>
        /// Casts pureInnerObject to IUserProgressEvents on the first add only; if the cast fails,
        /// no adapter is created and the flag stays false.
        /// </summary>
        private void ConnectToUserProgressNotify() {
            if (!userProgressConnected) {
                var eventSource = pureInnerObject as IUserProgressEvents;
                if (eventSource != null) {
                    userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    eventSource.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
                    userProgressConnected = true;
                }
            }
        }

        private void DisconnectToUserProgressNotify() {
            // Detaches only once UserProgressDelegate is null, that is after the last COM handler
            // has been removed by the accessor below.
            if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null) {
                var eventSource = pureInnerObject as IUserProgressEvents;
                if (eventSource != null) {
                    eventSource.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
                    userProgressNotifyAdapter = null;
                    userProgressConnected = false;
                }
            }
            // As with the other two events, this runs after every remove regardless of whether the
            // subscription was dropped.
            GarbageCollector.SuggestCleanup();
        }

        /// <summary>
        ///   <para>For information see:</para>
        ///   <para><see cref="Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents"/></para>
        /// </summary>
        public event COMUserProgressEventHandler onUserProgress {
            add {
                ConnectToUserProgressNotify();
                var adapter = userProgressNotifyAdapter;
                // Same Combine pattern as the other events, but on UserProgressDelegate; the first
                // subscriber's handler becomes the whole list.
                adapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Combine(adapter.UserProgressDelegate, value);
            }
            remove {
                var adapter = userProgressNotifyAdapter;
                // Removing a handler that was never added leaves the list unchanged, so the
                // disconnect below keeps the subscription while other handlers remain.
                adapter.UserProgressDelegate = (COMUserProgressEventHandler)Delegate.Remove(adapter.UserProgressDelegate, value);
                DisconnectToUserProgressNotify();
            }
        }


        /// <summary>
        /// Resolves the implementation type by its full name and creates an instance only when
        /// ComUtils.callContextIsExternalCOMActivation reports an external COM activation; in any
        /// other context this constructor leaves PureDotnetObject unassigned.
        /// </summary>
        public CPMSDeleteMODPerformer() {
            try {
                Type performerImplementationType = null;
                // The type is looked up by string through AssemblyUtil.GetType, so renaming or
                // moving the implementation class must be matched here; nothing at compile time
                // ties the two together.
                performerImplementationType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DeletePerformer");

                if (ComUtils.callContextIsExternalCOMActivation()) {
                    // Activator.CreateInstance uses the type's parameterless constructor; if the
                    // lookup above returned null it throws ArgumentNullException, which the catch
                    // below handles.
                    PureDotnetObject = Activator.CreateInstance(performerImplementationType);
                }
            } catch (Exception e) {
                // Any failure, from the type lookup or from creating the instance, is passed to
                // ComUtils.LogUnexpectedError and the exception it returns is thrown, so
                // construction fails rather than returning a wrapper after an error.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        }

        /// <summary>
        /// Executed when the class is registered for COM-Interop, writing the custom registry keys.
        /// </summary>
        [ComRegisterFunctionAttribute]
        public static void COMRegisterFunction(Type type) {
            // Called during COM registration of the class; true selects writing the keys, and the
            // first id is this class's Guid attribute value in braces, so the two must change
            // together.
            CustomRegistration.ComRegisterFunction(true, "{2433D08D-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }

        /// <summary>
        /// Executed when the class is deregistered for COM-Interop, removing the custom registry keys.
        /// </summary>
        [ComUnregisterFunctionAttribute]
        public static void COMUnregisterFunction(Type type) {
            // Same call with false, which selects removal; the ids and the text are kept identical
            // to the registration call apart from that flag.
            CustomRegistration.ComRegisterFunction(false, "{2433D08D-AF0A-11d3-8CCC-00C04F9DE824}", "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMMedia application");
        }
    }
}
