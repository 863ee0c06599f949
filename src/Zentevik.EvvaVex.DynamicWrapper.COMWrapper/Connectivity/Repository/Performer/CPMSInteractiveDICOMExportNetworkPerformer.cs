/*
 * Exposes a .NET job performer object to COM clients by forwarding calls on the IPMS-prefixed COM
 * interfaces to the matching .NET interfaces of the wrapped object held in pureInnerObject. Every
 * forwarding method has the same shape. It turns entry and exit logging on or off per interface
 * and casts the inner object to the interface it needs. It converts arguments (COM pointers to
 * .NET wrappers, ints to uint or enums), calls through, and converts results (bool to 1 or 0,
 * enums to int, objects to a requested interface pointer). Three events relay the inner object's
 * notifications through adapters that subscribe lazily.
 */
using System;

using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

//################ Dotnet/COM interface class library ########################

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer {
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so clients
    /// reach this object only through the interfaces listed after the base class.
    /// ComSourceInterfaces names the three event source interfaces. COM interop binds their methods
    /// by name to the onPerformerChanged, onPerformerProgressChanged and onUserProgress events
    /// declared below, so renaming either side stops those events from reaching COM sinks. The Guid
    /// here must stay equal to the class GUID string passed in both registration functions at the
    /// end of the class.
    /// </summary>
    [Guid("1524C203-1342-11d7-B72E-0002A58F4CF9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify), typeof(Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify), typeof(Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify))]
    [ProgId("CPMSInteractiveDICOMExportNetworkPerformer.EVM")]
    [ComVisible(true)]
    public class CPMSInteractiveDICOMExportNetworkPerformer : ComBaseWrapper, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSInteractive, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer
    {


				

//####################### IPMSCancel Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.Job.ICancel ICancelRef
        {
            // Re-evaluated on every access: the as cast yields null when the inner object does not
            // implement ICancel, which the IPMSCancel methods below turn into a FailException
            // rather than a cast error.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.ICancel; }
        }
				
				/// <summary>
				/// Forwards an abort request to the inner object. Every COM method in this class
				/// repeats this sequence: log entry, interface check, forward, capture and convert
				/// the exception, log exit, rethrow. A change to error or logging handling
				/// therefore has to be repeated in all of them.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.abortRequest()
				{
          // Holds the converted exception so it can be handed to LogExit in the finally block and
          // thrown only after the exit has been logged; it stays null on success.
          Exception COMException = null;
          // Read once per call with the interface name, so logging can be switched per interface;
          // the same flag gates both the entry and the exit record, which keeps them paired.
          bool doLogging = ComUtils.EntryExitLogging("IPMSCancel");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.abortRequest");
              }
              

              // No inner ICancel means the COM call fails with a FailException naming the inner
              // type, and that exception then takes the same catch path as any failure of the
              // forwarded call.
              if (ICancelRef != null)
              { 
                     ICancelRef.AbortRequest();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
              }
             

          }
          catch (Exception e)
          {    
              // Every exception, including a FailException thrown just above, is replaced by what
              // ParseException returns; that converted exception, not the original, is what the
              // COM caller receives.
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  // Runs whether or not the call failed, and receives either the converted
                  // exception or null, so the exit record shows the outcome of the call.
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.abortRequest", COMException);
              }
          }

          // Throwing outside the try block keeps the converted exception from being caught and
          // converted a second time by the catch block above.
          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's abort flag to COM as an int out value rather than a
				/// bool.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getAbortFlag(out int pAbortFlag)
				{
          // Preset so the out slot holds 0 if the call fails before the flag is read; C# also
          // requires an out parameter to be assigned on every normal return.
          pAbortFlag = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSCancel");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.getAbortFlag");
              }
              

              if (ICancelRef != null)
              {
                 // Boolean flag mapped to the COM int convention: true gives 1 and false gives 0.
                 pAbortFlag = ICancelRef.AbortFlag ? 1 : 0;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getAbortFlag", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Forwards a cancel request to the inner object; it differs from abortRequest only
				/// in calling CancelRequest instead of AbortRequest.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.cancelRequest()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSCancel");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.cancelRequest");
              }
              

              if (ICancelRef != null)
              { 
                     ICancelRef.CancelRequest();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.cancelRequest", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's cancel flag as 1 when set and 0 otherwise, with the
				/// same preset and conversion as getAbortFlag.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSCancel.getCancelFlag(out int pCancelFlag)
				{
          pCancelFlag = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSCancel");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSCancel.getCancelFlag");
              }
              

              if (ICancelRef != null)
              {
                 pCancelFlag = ICancelRef.CancelFlag ? 1 : 0;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSCancel.getCancelFlag", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			
//####################### IPMSDataAttributeFactory Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory IDataAttributeFactoryRef
        {
            // Cast of the inner object to the .NET attribute factory, null when it is not one;
            // createDataAttribute checks it before use.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeFactory; }
        }
				
				/// <summary>
				/// Creates a data attribute through the inner factory and returns it to the caller
				/// as a raw pointer to the interface identified by riid.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeFactory.createDataAttribute(int Tag, int dorlelioRepresentation, int dicomRepresentation, string type, ref Guid riid, out System.IntPtr ppIDataAttribute)
				{
          // The out pointer starts as a null pointer so that a failing call hands COM no
          // interface.
          ppIDataAttribute = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSDataAttributeFactory");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSDataAttributeFactory.createDataAttribute");
              }
              
							// Kept as object because the created attribute is passed on untyped to
							// the interface marshalling helper below.
							object retVal = null;
							
              if (IDataAttributeFactoryRef != null)
              {
                  // Tag arrives as a signed COM int and is reinterpreted as uint. Under the
                  // default unchecked conversion a Tag of -1 reaches the factory as 4294967295,
                  // and any non-negative Tag keeps its value.
                  retVal = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type); 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
              }
              // Converts the returned .NET object into a pointer to the COM interface named by
              // riid and writes it into the out parameter. It runs only after the factory call
              // succeeded, because the else branch throws first.
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataAttribute);   

              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			
//####################### IPMSDataAttributeValueFactory Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            // Cast of the inner object to the .NET attribute value factory, null when the inner
            // object is not one.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeValueFactory; }
        }
				
				/// <summary>
				/// Creates a data attribute value through the inner factory. Unlike
				/// createDataAttribute, it takes a single representation argument, placed before
				/// the tag.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataAttributeValueFactory.createDataAttributeValue(int dorlelioRepresentation, int Tag, string type, ref Guid riid, out System.IntPtr ppIDataAttributeValue)
				{
          ppIDataAttributeValue = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSDataAttributeValueFactory");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSDataAttributeValueFactory.createDataAttributeValue");
              }
              
							object retVal = null;
							
              if (IDataAttributeValueFactoryRef != null)
              {
                  // The tag goes through the same signed-to-unsigned reinterpretation as in
                  // createDataAttribute, so -1 again becomes 4294967295.
                  retVal = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type); 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
              }
              // Hands the new value back as a pointer to the interface riid asks for;
              // ppIDataAttributeValue stays a null pointer if any earlier step failed.
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataAttributeValue);   

              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			
//####################### IPMSDataObjectFactory Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory IDataObjectFactoryRef
        {
            // Cast of the inner object to the .NET data object factory, null when the inner object
            // is not one.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObjectFactory; }
        }
				
				/// <summary>
				/// Creates a data object of the named type through the inner factory and returns it
				/// as the requested COM interface.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject.IPMSDataObjectFactory.createDataObject(string type, ref Guid riid, out System.IntPtr ppIDataObject)
				{
          ppIDataObject = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSDataObjectFactory");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSDataObjectFactory.createDataObject");
              }
              
							object retVal = null;
							
              if (IDataObjectFactoryRef != null)
              {
                  // The type string is not checked here; null or empty values reach the inner
                  // factory unchanged.
                  retVal = IDataObjectFactoryRef.CreateDataObject(type); 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
              }
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataObject);   

              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataObjectFactory.createDataObject", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			
//####################### IPMSGetDataDictionary Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary IGetDataDictionaryRef
        {
            // Cast of the inner object to the .NET dictionary provider, shared by getDictionary
            // and getDataDictionaryId.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IGetDataDictionary; }
        }
				
				/// <summary>
				/// Returns the inner object's data dictionary as a pointer to the COM interface
				/// named by riid.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDictionary(ref Guid riid, out System.IntPtr ppIDataDictionary)
				{
          ppIDataDictionary = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSGetDataDictionary.getDictionary");
              }
              
							object retVal = null;
							
              if (IGetDataDictionaryRef != null)
              {
                  // Dictionary is read as a property, so no argument is forwarded; the returned
                  // object is marshalled in the next step.
                  retVal = IGetDataDictionaryRef.Dictionary; 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
              }
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataDictionary);   
        
              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDictionary", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Returns the three parts of the inner object's data dictionary id as COM strings.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels.IPMSGetDataDictionary.getDataDictionaryId(out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
				{
          // All three out strings start as null; C# requires each out parameter to be assigned
          // before a normal return, and this also covers the path where the inner reads never run.
          pbstrVersion = pbstrIssuer = pbstrModality = default(string);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSGetDataDictionary");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSGetDataDictionary.getDataDictionaryId");
              }
              

              if (IGetDataDictionaryRef != null)
              {
                 // Each id part is a separate property read on the inner object, copied straight
                 // into the matching out string, in the order version, issuer, modality.
                 pbstrVersion = IGetDataDictionaryRef.DataDictionaryIdVersion;
                 pbstrIssuer = IGetDataDictionaryRef.DataDictionaryIdIssuer;
                 pbstrModality = IGetDataDictionaryRef.DataDictionaryIdModality;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			
//####################### IPMSInteractive Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.Job.IInteractive IInteractiveRef
        {
            // Cast of the inner object to the .NET interactive interface, used by the five
            // IPMSInteractive methods below.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IInteractive; }
        }
				
				/// <summary>
				/// Reports whether the inner object is waiting for input, as 1 or 0.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.isWaitingForInput(out int pWaitingForInput)
				{
          pWaitingForInput = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSInteractive");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.isWaitingForInput");
              }
              

              if (IInteractiveRef != null)
              {
                 pWaitingForInput = IInteractiveRef.IsWaitingForInput ? 1 : 0;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.isWaitingForInput", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's InteractiveDone flag as 1 or 0. It is paired with
				/// setInteractiveDone, which forwards SetInteractiveDone without arguments.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.getInteractiveDone(out int pInteractiveDone)
				{
          pInteractiveDone = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSInteractive");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.getInteractiveDone");
              }
              

              if (IInteractiveRef != null)
              {
                 pInteractiveDone = IInteractiveRef.InteractiveDone ? 1 : 0;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.getInteractiveDone", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Forwards SetInteractiveDone to the inner object; the COM method takes no
				/// argument, so nothing is converted on the way in.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.setInteractiveDone()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSInteractive");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.setInteractiveDone");
              }
              

              if (IInteractiveRef != null)
              { 
                     IInteractiveRef.SetInteractiveDone();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.setInteractiveDone", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Asks the inner object for data selected by a control data object that arrives as
				/// a COM pointer. The result is returned as a pointer to the interface named by
				/// riid2.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.getData(ref Guid riid1, System.IntPtr controlDataObject, ref Guid riid2, out System.IntPtr ppDataObject)
				{
          ppDataObject = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSInteractive");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.getData");
              }
              
              // Only riid1 is checked: the incoming pointer must be declared as the IPMSDataObject
              // interface, otherwise the helper throws and the call ends in the catch block before
              // any wrapping happens.
              ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid); 
              
							// Wraps the raw COM pointer in a .NET wrapper of the CPMSDataObject
							// kind, so the inner object works with .NET types only.
							object param1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(controlDataObject, "CPMSDataObject");
							
							object retVal = null;
							
              if (IInteractiveRef != null)
              {
                  // The as cast passes null to GetData when the wrapper is not an IDataObject,
                  // rather than throwing at this point.
                  retVal = IInteractiveRef.GetData(param1 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject); 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
              }
              // riid2 is not compared with a fixed GUID; it only selects which interface of the
              // result is handed back.
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid2, ref ppDataObject);   

              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.getData", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Passes a control data object and a value data object from COM to the inner
				/// object's SetData.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSInteractive.setData(ref Guid riid1, System.IntPtr controlDataObject, ref Guid riid2, System.IntPtr valueDataObject)
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSInteractive");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSInteractive.setData");
              }
              
              // Both pointers must be declared as IPMSDataObject; the first mismatch throws before
              // any wrapper is built.
              ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSDataObjectGuid); 
              ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSDataObjectGuid); 
              
              Object param1 = null, param2 = null;
              // Wraps both raw pointers in one factory call, filling param1 for the control object
              // and param2 for the value object by reference.
              PureDotnetWrapperFactory.GetPureDotnetWrappersFor(controlDataObject, "CPMSDataObject", ref param1, valueDataObject , "CPMSDataObject", ref param2);
								
              if (IInteractiveRef != null)
              { 
                     // Order matters: param1 is the control object and param2 the value object,
                     // matching the COM argument order; either becomes null here if its wrapper is
                     // not an IDataObject.
                     IInteractiveRef.SetData(param1 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, param2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IInteractiveRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSInteractive.setData", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			
//####################### IPMSPerformer Interface ####################
        
				private Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer IPerformerRef
        {
            // Cast of the inner object to the .NET performer interface, used by every
            // IPMSPerformer method below.
            get { return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer; }
        }
				
				/// <summary>
				/// Forwards Destroy to the inner object; this wrapper's own event subscriptions are
				/// not touched here.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.destroy()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.destroy");
              }
              

              if (IPerformerRef != null)
              { 
                     IPerformerRef.Destroy();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.destroy", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Forwards EnabledMode to the inner object without arguments; disabledMode is its
				/// counterpart.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.enabledMode()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.enabledMode");
              }
              

              if (IPerformerRef != null)
              { 
                     IPerformerRef.EnabledMode();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.enabledMode", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Forwards DisabledMode to the inner object without arguments.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.disabledMode()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.disabledMode");
              }
              

              if (IPerformerRef != null)
              { 
                     IPerformerRef.DisabledMode();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.disabledMode", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.resume()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.resume");
              }
              

              if (IPerformerRef != null)
              { 
                     IPerformerRef.Resume();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.resume", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Forwards Start to the inner object; it does not call init or setStartValues
				/// itself, so any setup they perform must be requested separately by the caller.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.start()
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.start");
              }
              

              if (IPerformerRef != null)
              { 
                     IPerformerRef.Start();               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.start", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Sets the inner performer's run mode from a COM int.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setRunMode(int mode)
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.setRunMode");
              }
              

              if (IPerformerRef != null)
              { 
                     // An enum cast does not check membership, so any int, for example 7, is
                     // stored as (PerformerRunMode)7 whether or not the enum defines that value.
                     IPerformerRef.RunMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode;               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setRunMode", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reads the run mode back as the enum's underlying int, the inverse of the cast in
				/// setRunMode.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getRunMode(out int pMode)
				{
          pMode = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getRunMode");
              }
              

              if (IPerformerRef != null)
              {
                 pMode = (int)IPerformerRef.RunMode;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getRunMode", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's Completion value unchanged as an int.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getCompletion(out int pCompletion)
				{
          pCompletion = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getCompletion");
              }
              

              if (IPerformerRef != null)
              {
                 pCompletion = IPerformerRef.Completion;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getCompletion", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's Progress value unchanged; no scaling or clamping
				/// happens here, so the range is whatever the inner object produces.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getProgress(out int pProgress)
				{
          pProgress = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getProgress");
              }
              

              if (IPerformerRef != null)
              {
                 pProgress = IPerformerRef.Progress;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getProgress", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's IsHanging flag as 1 or 0.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isHanging(out int pFlag)
				{
          pFlag = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.isHanging");
              }
              

              if (IPerformerRef != null)
              {
                 pFlag = IPerformerRef.IsHanging ? 1 : 0;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isHanging", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner object's IsDisabled flag as 1 or 0.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.isDisabled(out int pFlag)
				{
          pFlag = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.isDisabled");
              }
              

              if (IPerformerRef != null)
              {
                 pFlag = IPerformerRef.IsDisabled ? 1 : 0;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.isDisabled", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Reports the inner performer's Status enum as its underlying int.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getStatus(out int pStatus)
				{
          pStatus = default(int);
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getStatus");
              }
              

              if (IPerformerRef != null)
              {
                 pStatus = (int)IPerformerRef.Status;
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getStatus", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Returns the inner performer's OutParameters object as a pointer to the COM
				/// interface named by riid.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getOutParameters(ref Guid riid, out System.IntPtr ppIDataObject)
				{
          ppIDataObject = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getOutParameters");
              }
              
							object retVal = null;
							
              if (IPerformerRef != null)
              {
                  // OutParameters is read as a property at call time, and the object it gives,
                  // null included, is passed to the marshalling helper as is.
                  retVal = IPerformerRef.OutParameters; 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataObject);   

              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getOutParameters", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Returns the inner performer's InParameters object in the same way
				/// getOutParameters returns its out parameters.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.getInParameters(ref Guid riid, out System.IntPtr ppIDataObject)
				{
          ppIDataObject = (System.IntPtr)0;
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.getInParameters");
              }
              
							object retVal = null;
							
              if (IPerformerRef != null)
              {
                  retVal = IPerformerRef.InParameters; 
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
              ComUtils.returnPureAsRequestedCOMInterface(retVal, riid, ref ppIDataObject);   

              
          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.getInParameters", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Passes start values to the inner performer: a data object from COM plus a
				/// progress value and a run mode.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.setStartValues(ref Guid riid, System.IntPtr pIDataObject, int progress, int mode)
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.setStartValues");
              }
              
              // The data object pointer must be declared as IPMSDataObject; this is checked before
              // the pointer is wrapped.
              ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid); 
              
							object param3 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
							
              if (IPerformerRef != null)
              { 
                     // progress is passed through as is, while mode gets the same membership-free
                     // enum cast as in setRunMode.
                     IPerformerRef.SetStartValues(param3 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject, progress, (Zentevik.EvvaVex.Public.Interfaces.Job.Performer.PerformerRunMode)mode);               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.setStartValues", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
				/// <summary>
				/// Initializes the inner performer with a data object passed in from COM.
				/// </summary>
				void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformer.init(ref Guid riid, System.IntPtr pIDataObject)
				{
          Exception COMException = null;
          bool doLogging = ComUtils.EntryExitLogging("IPMSPerformer");

          try
          {
              if (doLogging)
              {
                  ComUtils.LogEntry(GetType().Assembly.FullName,GetType().Name,"IPMSPerformer.init");
              }
              
              // riid must name IPMSDataObject; only after this check is the pointer wrapped as
              // CPMSDataObject for Init.
              ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid); 
              
							object param2 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
								
              if (IPerformerRef != null)
              { 
                     // A wrapper that is not an IDataObject reaches Init as null through the as
                     // cast.
                     IPerformerRef.Init(param2 as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject);               
              }
              else 
              {
                  throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
              }
             

          }
          catch (Exception e)
          {    
              COMException = ComUtils.ParseException(e);
          }

          finally
          {
              if (doLogging)
              {
                  ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformer.init", COMException);
              }
          }

          if (COMException != null)
          {
              throw COMException;
          }
				}
			

				

				

				

				

				/// <summary>
				/// Relays the inner object's PerformerChanged event to COM handlers. It is created
				/// by ConnectToPerformerNotify and dropped by DisconnectFromPerformerNotify once it
				/// has no handlers left.
				/// </summary>
				private PerformerNotifyAdapter performerNotifyAdapter = null;
    /// <summary>
    /// True while the adapter is subscribed to the inner object's PerformerChanged event; it keeps
    /// repeated handler additions from subscribing twice.
    /// </summary>
    private bool performerConnected = false;

    /// <summary>
    /// Subscribes one adapter to the inner object's PerformerChanged event when a COM handler is
    /// added; later calls do nothing while performerConnected is true.
    /// </summary>
    private void ConnectToPerformerNotify()
    {
      if (!performerConnected)
      {
           Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents eventConnector = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;
        // If the inner object does not raise performer events, no adapter is created and
        // performerConnected stays false.
        if (eventConnector != null)
        {
            performerNotifyAdapter = new PerformerNotifyAdapter();
            // The adapter's AdoptedEvent is the single subscriber on the inner object, while COM
            // handlers are chained on the adapter's ValueChangedDelegate. Adding more handlers
            // therefore never adds more subscriptions on the inner object.
            eventConnector.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
            performerConnected = true;                    
        }
      }        
  
    }

    /// <summary>
    /// Unsubscribes the adapter only when its ValueChangedDelegate is null, that is after the last
    /// COM handler has been removed; while handlers remain, both the subscription and the adapter
    /// are kept.
    /// </summary>
    private void DisconnectFromPerformerNotify()
    {
      if (performerConnected)
      {
        if (performerNotifyAdapter.ValueChangedDelegate == null)
        {
          Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents eventConnector = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerEvents;
          if (eventConnector != null)
          {
            // Unsubscribing and clearing the fields together lets the next handler that is added
            // start over with a fresh adapter and subscription.
            eventConnector.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
            performerNotifyAdapter = null;
            performerConnected = false;
          }
        }         
      }
      // Runs on every handler removal, whether or not the adapter was released.
      GarbageCollector.SuggestCleanup();     
     
    }

    /// <summary>
    /// The add and remove accessors keep one inner subscription for any number of COM handlers.
    /// </summary>
    public event COMPerformerEventHandler onPerformerChanged
    {
        // Connection happens first so that the adapter exists before the handler is chained onto
        // it.
        add { ConnectToPerformerNotify(); performerNotifyAdapter.ValueChangedDelegate += value; }
        // The handler is removed before the disconnect check, so removing the last one leaves the
        // delegate null and lets the disconnect go ahead. For example, with two handlers added,
        // removing one keeps the subscription, and removing the second releases it.
        remove { performerNotifyAdapter.ValueChangedDelegate -= value; DisconnectFromPerformerNotify(); }
    }
				/// <summary>
				/// The same lazy subscription scheme as the performer adapter above, applied to the
				/// inner object's PerformerProgressChanged event and guarded by progressConnected.
				/// </summary>
				private PerformerProgressNotifyAdapter performerProgressNotifyAdapter = null;
    private bool progressConnected = false;

    private void ConnectToPerformerProgressNotify()
    {
      if (!progressConnected)
      {
           Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents eventConnector = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;
        if (eventConnector != null)
        {
            performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
            eventConnector.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
            progressConnected = true;                    
        }
      }        
  
    }

    /// <summary>
    /// Releases the progress subscription under the same rule as DisconnectFromPerformerNotify:
    /// only once the adapter's ValueChangedDelegate is null.
    /// </summary>
    private void DisconnectFromPerformerProgressNotify()
    {
      if (progressConnected)
      {
        if (performerProgressNotifyAdapter.ValueChangedDelegate == null)
        {
          Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents eventConnector = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformerProgressEvents;
          if (eventConnector != null)
          {
            eventConnector.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
            performerProgressNotifyAdapter = null;
            progressConnected = false;
          }
        }         
      }
      GarbageCollector.SuggestCleanup();     
     
    }

    /// <summary>
    /// COM progress handlers are chained on the progress adapter; as with onPerformerChanged, the
    /// accessors connect before adding and disconnect after removing.
    /// </summary>
    public event COMPerformerProgressEventHandler onPerformerProgressChanged
    {
        add { ConnectToPerformerProgressNotify(); performerProgressNotifyAdapter.ValueChangedDelegate += value; }
        remove { performerProgressNotifyAdapter.ValueChangedDelegate -= value; DisconnectFromPerformerProgressNotify(); }
    }
				/// <summary>
				/// Adapter for the inner object's UserProgressChanged event. Unlike the two
				/// performer adapters, it subscribes through innerDelegate and keeps COM handlers
				/// in UserProgressDelegate.
				/// </summary>
				private UserProgressNotifyAdapter userProgressNotifyAdapter = null;
    private bool userProgressConnected = false;

    private void ConnectToUserProgressNotify()
    {
      if (!userProgressConnected)
      {
           Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents eventConnector = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
        if (eventConnector != null)
        {
            userProgressNotifyAdapter = new UserProgressNotifyAdapter();
            // The innerDelegate field of this adapter instance is what the inner event holds, and
            // DisconnectToUserProgressNotify removes that same field from the same instance, so
            // the adapter must not be replaced while connected.
            eventConnector.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
            userProgressConnected = true;                    
        }
      }        
  
    }

    private void DisconnectToUserProgressNotify()
    {
      if (userProgressConnected)
      {
        // The user-progress subscription is released only after UserProgressDelegate has no
        // handlers left.
        if (userProgressNotifyAdapter.UserProgressDelegate == null)
        {
          Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents eventConnector = pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.IUserProgressEvents;
          if (eventConnector != null)
          {
            eventConnector.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
            userProgressNotifyAdapter = null;
            userProgressConnected = false;
          }
        }         
      }
      GarbageCollector.SuggestCleanup();     
     
    }

    /// <summary>
    /// Uses the same accessor order as the other two events: connect then add, remove then
    /// disconnect.
    /// </summary>
    public event COMUserProgressEventHandler onUserProgress
    {
        add { ConnectToUserProgressNotify(); userProgressNotifyAdapter.UserProgressDelegate += value; }
        remove { userProgressNotifyAdapter.UserProgressDelegate -= value; DisconnectToUserProgressNotify(); }
    }

        /// <summary>
        /// Resolves the inner .NET type by its full name and creates an instance of it as the
        /// wrapped object, but only when the call context shows an external COM activation.
        /// </summary>
        public CPMSInteractiveDICOMExportNetworkPerformer()
        {
            try
            {
                Type PureDotnetObjectType = null;
 
							  // The type is looked up by string through AssemblyUtil, so a renamed
							  // or moved type is only noticed at run time.
							  PureDotnetObjectType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformerInteractive");
                
                // Outside an external COM activation, PureDotnetObject is not assigned in this
                // constructor.
                if (ComUtils.callContextIsExternalCOMActivation()) 
                {
									// Activator.CreateInstance calls the type's public
									// parameterless constructor; any exception it throws is
									// handled by the catch below.
									PureDotnetObject = Activator.CreateInstance(PureDotnetObjectType);              
                   }
            }
            catch (Exception e)
            {
                // A failure in lookup or creation is logged through LogUnexpectedError and the
                // exception it returns is thrown, so construction of the wrapper fails.
                throw ComUtils.LogUnexpectedError(e, true);
            }
        
        }
        
        #region COM Registration and unregistration

        /// <summary>
        /// Called when registering a component to register the component
        /// as a DORLELIO managed component.
        /// </summary>
        /// <param name="type">Type of the class registered.</param>
        [ComRegisterFunction()]
        public static void COMRegisterFunction(Type type)
        {
            // Passes true to register; the first GUID string matches the class Guid attribute and
            // must be kept identical to it.
            CustomRegistration.ComRegisterFunction(true, "{1524C203-1342-11d7-B72E-0002A58F4CF9}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }

        /// <summary>
        /// Called when unregistering a component to unregister the component
        /// as a DORLELIO managed component.
        /// </summary>
        /// <param name="type">Type of the class unregistered.</param>
        [ComUnregisterFunction()]
        public static void COMUnregisterFunction(Type type)
        {
            // Unregistration goes through the same ComRegisterFunction with false and the same
            // remaining arguments as registration, so both argument lists must change together.
            CustomRegistration.ComRegisterFunction(false, "{1524C203-1342-11d7-B72E-0002A58F4CF9}", "{B12EC294-B2D8-11d3-8CCD-00C04F9DE824}", "DICOMNetwork application");
        }
        #endregion


    }
}
