using System;
using Zentevik.EvvaVex.Private.Base.Utilities;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using System.Reflection;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Interfaces;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Log;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Connectivity.Repository.Performer
{
	/// <summary>
	/// COM object that can perform DICOM IMoD requests like import and
	/// export.
	/// </summary>
	[GuidAttribute("2433D08C-AF0A-11d3-8CCC-00C04F9DE824")]
	[ProgId("CPMSDICOMImportMODPerformer.EVM")]
	[ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer.IPMSPerformerProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.IPMSUserProgressNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5")]	
	[ComVisible(true)]
	public class CPMSDICOMImportMODPerformer :
		ComBaseWrapper, 
        IPMSCancel,
        IPMSDataAttributeFactory,
        IPMSDataAttributeValueFactory,
		IPMSDataObjectFactory,
        IPMSGetDataDictionary,
		IPMSPerformer
	{

		#region IPMSCancel
        #region IPMSCancel Implementation - Wrapping of ICancel

        /// <summary>
        /// Every IPMS method below follows one pattern. Out parameters are set to 0 or null first,
        /// so every path leaves them defined. needsLogging is read before the try so the finally
        /// can use it. Any exception is converted by ParseException, written by LogExit, and only
        /// then rethrown to the COM caller. This includes the FailException thrown when the inner
        /// object lacks the wrapped interface. This property casts again on each access, so it
        /// reflects whatever pureInnerObject holds at that moment. It returns null when the inner
        /// object does not implement ICancel.
        /// </summary>
        private ICancel ICancelRef
        {
            get
            {
                return (pureInnerObject as ICancel);
            }
        }
		
        /// <summary>
        /// Forwards to ICancel.AbortRequest. Abort and cancel are separate requests on the inner
        /// object, and their flags are read separately through getAbortFlag and getCancelFlag.
        /// </summary>
        void IPMSCancel.abortRequest
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSCancel");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest");
				}	
				
				if (ICancelRef != null)
				{
				
					ICancelRef.AbortRequest();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.abortRequest", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Reports the inner AbortFlag. It stays 0 if the inner object lacks ICancel or the read
        /// fails.
        /// </summary>
        void IPMSCancel.getAbortFlag
            (out int pAbortFlag)
		{
			
			// Initialization of out parameters
			pAbortFlag = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSCancel");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag");
				}	
				
				if (ICancelRef != null)
				{
				
					// COM receives the bool as an int: 1 for true, 0 for false.
					pAbortFlag
						= (ICancelRef.AbortFlag == true) ? 1 : 0;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getAbortFlag", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Forwards to ICancel.CancelRequest. Its flag is read through getCancelFlag, not
        /// getAbortFlag.
        /// </summary>
        void IPMSCancel.cancelRequest
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSCancel");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest");
				}	
				
				if (ICancelRef != null)
				{
				
					ICancelRef.CancelRequest();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.cancelRequest", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Reports the inner CancelFlag. It stays 0 if the inner object lacks ICancel or the read
        /// fails.
        /// </summary>
        void IPMSCancel.getCancelFlag
            (out int pCancelFlag)
		{
			
			// Initialization of out parameters
			pCancelFlag = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSCancel");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag");
				}	
				
				if (ICancelRef != null)
				{
				
					// Same bool-to-int mapping as getAbortFlag.
					pCancelFlag
						= (ICancelRef.CancelFlag == true) ? 1 : 0;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces ICancelRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSCancel.getCancelFlag", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #endregion IPMSCancel Implementation
        #endregion IPMSCancel


		#region IPMSDataAttributeFactory
        #region IPMSDataAttributeFactory Implementation - Wrapping of IDataAttributeFactory

        private IDataAttributeFactory IDataAttributeFactoryRef
        {
            get
            {
                return (pureInnerObject as IDataAttributeFactory);
            }
        }

        /// <summary>
        /// Creates a data attribute through the inner IDataAttributeFactory and returns it as the
        /// interface named by riid.
        /// </summary>
        void IPMSDataAttributeFactory.createDataAttribute
            (int Tag, int dorlelioRepresentation, int dicomRepresentation, [MarshalAs(UnmanagedType.BStr)] string type, ref Guid riid, out IntPtr ppIDataAttribute)
		{
			
			// Initialization of out parameters
			ppIDataAttribute = (IntPtr) 0;
						
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSDataAttributeFactory");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute");
				}	
				
				Object pureDotnetReturn = null;

				if (IDataAttributeFactoryRef != null)
				{
					// Tag crosses COM as int and is cast to uint, which is unchecked by default,
					// so the bits are kept. For example, -1 becomes 4294967295. Argument order
					// here is Tag first, then the two representations.
					pureDotnetReturn
                        = IDataAttributeFactoryRef.CreateDataAttribute((uint)Tag, dorlelioRepresentation, dicomRepresentation, type);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + 
						" does not support interfaces IDataAttributeFactoryRef or IPMSDataAttributeFactoryRef");
				}

				// Reached only when the inner call returned, so ppIDataAttribute stays zero if
				// anything before it throws.
				ComUtils.returnPureAsRequestedCOMInterface(pureDotnetReturn, riid, ref ppIDataAttribute);

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeFactory.createDataAttribute", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #endregion IPMSDataAttributeFactory Implementation
        #endregion IPMSDataAttributeFactory


		#region IPMSDataAttributeValueFactory
        #region IPMSDataAttributeValueFactory Implementation - Wrapping of IDataAttributeValueFactory

        private IDataAttributeValueFactory IDataAttributeValueFactoryRef
        {
            get
            {
                return (pureInnerObject as IDataAttributeValueFactory);
            }
        }

        /// <summary>
        /// Same flow as createDataAttribute, but the argument order is representation first, then
        /// Tag. Each call passes the order straight to its inner method.
        /// </summary>
        void IPMSDataAttributeValueFactory.createDataAttributeValue
            (int dorlelioRepresentation, int Tag, [MarshalAs(UnmanagedType.BStr)] string type, ref Guid riid, out IntPtr ppIDataAttributeValue)
		{
			
			// Initialization of out parameters
			ppIDataAttributeValue = (IntPtr) 0;
						
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSDataAttributeValueFactory");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue");
				}	
				
				Object pureDotnetReturn = null;

				if (IDataAttributeValueFactoryRef != null)
				{
					// Same unchecked int-to-uint cast of Tag as in createDataAttribute.
					pureDotnetReturn
                        = IDataAttributeValueFactoryRef.CreateDataAttributeValue(dorlelioRepresentation, (uint)Tag, type);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + 
						" does not support interfaces IDataAttributeValueFactoryRef or IPMSDataAttributeValueFactoryRef");
				}

				// Reached only after the inner call succeeded. Before that, ppIDataAttributeValue
				// stays zero.
				ComUtils.returnPureAsRequestedCOMInterface(pureDotnetReturn, riid, ref ppIDataAttributeValue);

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataAttributeValueFactory.createDataAttributeValue", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #endregion IPMSDataAttributeValueFactory Implementation
        #endregion IPMSDataAttributeValueFactory


		#region IPMSDataObjectFactory
        #region IPMSDataObjectFactory Implementation - Wrapping of IDataObjectFactory

        private IDataObjectFactory IDataObjectFactoryRef
        {
            get
            {
                return (pureInnerObject as IDataObjectFactory);
            }
        }

        /// <summary>
        /// Creates a data object of the given type through the inner IDataObjectFactory and returns
        /// it as riid.
        /// </summary>
        void IPMSDataObjectFactory.createDataObject
            ([MarshalAs(UnmanagedType.BStr)] string type, ref Guid riid, out IntPtr ppIDataObject)
		{
			
			// Initialization of out parameters
			ppIDataObject = (IntPtr) 0;
						
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSDataObjectFactory");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject");
				}	
				
				Object pureDotnetReturn = null;

				if (IDataObjectFactoryRef != null)
				{
					pureDotnetReturn
                        = IDataObjectFactoryRef.CreateDataObject(type);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + 
						" does not support interfaces IDataObjectFactoryRef or IPMSDataObjectFactoryRef");
				}

				// Reached only after CreateDataObject returned. Before that, ppIDataObject stays
				// zero.
				ComUtils.returnPureAsRequestedCOMInterface(pureDotnetReturn, riid, ref ppIDataObject);

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSDataObjectFactory.createDataObject", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #endregion IPMSDataObjectFactory Implementation
        #endregion IPMSDataObjectFactory


		#region IPMSGetDataDictionary
        #region IPMSGetDataDictionary Implementation - Wrapping of IGetDataDictionary

        private IGetDataDictionary IGetDataDictionaryRef
        {
            get
            {
                return (pureInnerObject as IGetDataDictionary);
            }
        }

        /// <summary>
        /// Returns the inner object's Dictionary property as the interface named by riid.
        /// </summary>
        void IPMSGetDataDictionary.getDictionary
            (ref Guid riid, out IntPtr ppIDataDictionary)
		{
			
			// Initialization of out parameters
			ppIDataDictionary = (IntPtr) 0;
						
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSGetDataDictionary");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary");
				}	
				
				Object pureDotnetReturn = null;

				if (IGetDataDictionaryRef != null)
				{
					pureDotnetReturn
                        = IGetDataDictionaryRef.Dictionary;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + 
						" does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}

				// Reached only after the Dictionary getter returned. Before that, the out pointer
				// stays zero.
				ComUtils.returnPureAsRequestedCOMInterface(pureDotnetReturn, riid, ref ppIDataDictionary);

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDictionary", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #region Original XML comment
/// <summary>
/// <para>Method is returning the id of the data dictionary on which the implementing data
/// object is based upon.</para>
/// </summary>
/// <param name="pbstrVersion"><para>Pointer is the id value limiting the dictionary. It 
/// indicates the published version of the Enhanced Media Profile.</para></param>
/// <param name="pbstrIssuer"><para>Pointer is the id value limiting the dictionary. 
/// It indicates the production source of the Enhanced Media Profile.</para></param>
/// <param name="pbstrModality"><para>Pointer is the id value limiting the dictionary. 
/// It indicates the usage modality of the Enhanced Media Profile.</para></param>
        #endregion Original XML comment
        void IPMSGetDataDictionary.getDataDictionaryId
            (out string pbstrVersion, out string pbstrIssuer, out string pbstrModality)
		{
			
			// Initialization of out parameters
			pbstrVersion = null;
			pbstrIssuer = null;
			pbstrModality = null;
            
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSGetDataDictionary");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId");
				}	
				
				if (IGetDataDictionaryRef != null)
				{
				
					// The three values are read one after another from the same inner object. If a
					// later getter throws, the earlier out parameters are already assigned on the
					// .NET side.
					pbstrVersion
						= IGetDataDictionaryRef.DataDictionaryIdVersion;

                    
					pbstrIssuer
						= IGetDataDictionaryRef.DataDictionaryIdIssuer;

                    
					pbstrModality
						= IGetDataDictionaryRef.DataDictionaryIdModality;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IGetDataDictionaryRef or IPMSGetDataDictionaryRef");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSGetDataDictionary.getDataDictionaryId", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #endregion IPMSGetDataDictionary Implementation
        #endregion IPMSGetDataDictionary


		#region IPMSPerformer
        #region IPMSPerformer Implementation - Wrapping of IPerformer

        private IPerformer IPerformerRef
        {
            get
            {
                return (pureInnerObject as IPerformer);
            }
        }
		
        /// <summary>
        /// Forwards Destroy to the inner performer. The event subscriptions held by this wrapper
        /// are not touched here.
        /// </summary>
        void IPMSPerformer.destroy
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy");
				}	
				
				if (IPerformerRef != null)
				{
				
					IPerformerRef.Destroy();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.destroy", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Forwards to the inner EnabledMode. The state can be read back through isDisabled.
        /// </summary>
        void IPMSPerformer.enabledMode
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode");
				}	
				
				if (IPerformerRef != null)
				{
				
					IPerformerRef.EnabledMode();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.enabledMode", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Forwards to the inner DisabledMode. The state can be read back through isDisabled.
        /// </summary>
        void IPMSPerformer.disabledMode
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode");
				}	
				
				if (IPerformerRef != null)
				{
				
					IPerformerRef.DisabledMode();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.disabledMode", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Forwards Resume to the inner performer.
        /// </summary>
        void IPMSPerformer.resume
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume");
				}	
				
				if (IPerformerRef != null)
				{
				
					IPerformerRef.Resume();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.resume", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Forwards Start to the inner performer.
        /// </summary>
        void IPMSPerformer.start
            ()
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start");
				}	
				
				if (IPerformerRef != null)
				{
				
					IPerformerRef.Start();

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.start", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.setRunMode
            (int mode)
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode");
				}	
				
				if (IPerformerRef != null)
				{
				
					// The int is cast to the enum without a range check. Values that are not named
					// members of PerformerRunMode reach the inner object unchanged.
					IPerformerRef.RunMode
						= (PerformerRunMode)mode;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setRunMode", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.getRunMode
            (out int pMode)
		{
			
			// Initialization of out parameters
			pMode = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode");
				}	
				
				if (IPerformerRef != null)
				{
				
					// Reverse of setRunMode: the enum is returned as its underlying int.
					pMode
						= (int)(IPerformerRef.RunMode);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getRunMode", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Completion is passed through as the inner int, without scaling.
        /// </summary>
        void IPMSPerformer.getCompletion
            (out int pCompletion)
		{
			
			// Initialization of out parameters
			pCompletion = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion");
				}	
				
				if (IPerformerRef != null)
				{
				
					pCompletion
						= IPerformerRef.Completion;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getCompletion", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Progress is passed through as the inner int, without scaling.
        /// </summary>
        void IPMSPerformer.getProgress
            (out int pProgress)
		{
			
			// Initialization of out parameters
			pProgress = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress");
				}	
				
				if (IPerformerRef != null)
				{
				
					pProgress
						= IPerformerRef.Progress;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getProgress", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.isHanging
            (out int pFlag)
		{
			
			// Initialization of out parameters
			pFlag = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging");
				}	
				
				if (IPerformerRef != null)
				{
				
					// 1 when the inner performer reports IsHanging, otherwise 0.
					pFlag
						= (IPerformerRef.IsHanging == true) ? 1 : 0;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isHanging", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.isDisabled
            (out int pFlag)
		{
			
			// Initialization of out parameters
			pFlag = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled");
				}	
				
				if (IPerformerRef != null)
				{
				
					// 1 when the inner performer reports IsDisabled, otherwise 0.
					pFlag
						= (IPerformerRef.IsDisabled == true) ? 1 : 0;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.isDisabled", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.getStatus
            (out int pStatus)
		{
			
			// Initialization of out parameters
			pStatus = 0;
			
			
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus");
				}	
				
				if (IPerformerRef != null)
				{
				
					// The Status enum is returned as its underlying int value.
					pStatus
						= (int)(IPerformerRef.Status);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getStatus", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Returns the inner OutParameters data object as the interface named by riid.
        /// </summary>
        void IPMSPerformer.getOutParameters
            (ref Guid riid, out IntPtr ppIDataObject)
		{
			
			// Initialization of out parameters
			ppIDataObject = (IntPtr) 0;
						
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters");
				}	
				
				Object pureDotnetReturn = null;

				if (IPerformerRef != null)
				{
					pureDotnetReturn
                        = IPerformerRef.OutParameters;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + 
						" does not support interfaces IPerformerRef ");
				}

				// Reached only after OutParameters was read. Before that, ppIDataObject stays
				// zero.
				ComUtils.returnPureAsRequestedCOMInterface(pureDotnetReturn, riid, ref ppIDataObject);

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getOutParameters", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        /// <summary>
        /// Returns the inner InParameters data object as the interface named by riid.
        /// </summary>
        void IPMSPerformer.getInParameters
            (ref Guid riid, out IntPtr ppIDataObject)
		{
			
			// Initialization of out parameters
			ppIDataObject = (IntPtr) 0;
						
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters");
				}	
				
				Object pureDotnetReturn = null;

				if (IPerformerRef != null)
				{
					pureDotnetReturn
                        = IPerformerRef.InParameters;

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + 
						" does not support interfaces IPerformerRef ");
				}

				// Reached only after InParameters was read. Before that, ppIDataObject stays zero.
				ComUtils.returnPureAsRequestedCOMInterface(pureDotnetReturn, riid, ref ppIDataObject);

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.getInParameters", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.setStartValues
            (ref Guid riid, IntPtr pIDataObject, int progress, int mode)
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues");
				}	
				
				// riid must equal IPMSDataObjectGuid. The check runs before the pointer is
				// wrapped, so a pointer for another interface never reaches the wrapper factory. A
				// mismatch is reported through the same catch and exit log as any other failure.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				Object pureDotnetpDataObject = null;
				// The wrapper is built before the IPerformerRef check, so it is created even when
				// the inner object is not a performer. If the wrapper is not an IDataObject, the
				// "as" cast below hands null to SetStartValues.
				pureDotnetpDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                
				if (IPerformerRef != null)
				{
				
					// progress is passed through unchanged. mode is cast to PerformerRunMode
					// without a range check, as in setRunMode.
					IPerformerRef.SetStartValues(
                        pureDotnetpDataObject as IDataObject, 
                        progress, 
                        (PerformerRunMode)mode);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.setStartValues", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        void IPMSPerformer.init
            (ref Guid riid, IntPtr pIDataObject)
		{
			// Prepare COM exception
			Exception exc = null;
			
			// Log entry
			bool needsLogging = ComUtils.EntryExitLogging ("IPMSPerformer");
			try 
			{

				if (needsLogging)
				{
					ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init");
				}	
				
				// Same rule as in setStartValues: only an IPMSDataObject pointer is accepted, and
				// it is checked before wrapping.
				ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSDataObjectGuid);
				Object pureDotnetpDataObject = null;
				// Created before the IPerformerRef check. A wrapper that is not an IDataObject
				// reaches Init as null.
				pureDotnetpDataObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIDataObject, "CPMSDataObject");
                
				if (IPerformerRef != null)
				{
				
					IPerformerRef.Init(
                        pureDotnetpDataObject as IDataObject);

                    
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IPerformerRef ");
				}

			} // try 
			
			catch (Exception e) 
			{
				// Convert .NET exception into a COM exception
			    exc = ComUtils.ParseException(e);
			} // catch
            
			finally 
			{
				if (needsLogging)
				{
					ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSPerformer.init", exc);
				}	

		
			} // finally
			
			// Has there been an exception occured?
			if (exc != null)
			{
				// Inform COM client by throwing a COM exception data structure
				throw exc;
			}

		}

        #endregion IPMSPerformer Implementation
        #endregion IPMSPerformer


		#region notification implementation
		
		#region performer notify
		/// <summary>
		/// True only while performerNotifyAdapter is subscribed to the inner PerformerChanged
		/// event. The adapter is non-null whenever this is true.
		/// </summary>
		private bool performerConnected = false;
		private PerformerNotifyAdapter performerNotifyAdapter;

		/// <summary>
		/// Attaches lazily on the first COM add. If the inner object does not implement
		/// IPerformerEvents, nothing is attached and the flag stays false.
		/// </summary>
		private void ConnectToPerformerNotify() 
		{

			// Subscribe to the inner object's event only once, however many COM handlers are
			// added. The flag keeps a second adapter from being attached.
			if(!performerConnected) 
			{
                IPerformerEvents iPerformerEvents = pureInnerObject as IPerformerEvents;
				
				if (iPerformerEvents != null) 
				{
					performerNotifyAdapter = new PerformerNotifyAdapter();
                    iPerformerEvents.PerformerChanged += performerNotifyAdapter.AdoptedEvent;
					performerConnected = true;
				}
			}
		}
		private void DisconnectFromPerformerNotify() 
		{

			// Unsubscribe only once the last COM handler is gone; Delegate.Remove yields null when
			// the list becomes empty. While other handlers remain, the adapter stays attached to
			// the inner event.
			if (performerConnected && performerNotifyAdapter.ValueChangedDelegate == null) 
			{
				IPerformerEvents iPerformerEvents = pureInnerObject as IPerformerEvents;
				
				if (iPerformerEvents != null) 
				{
                    iPerformerEvents.PerformerChanged -= performerNotifyAdapter.AdoptedEvent;
					// Clearing the adapter and the flag lets a later add subscribe again with a
					// fresh adapter.
					performerNotifyAdapter = null;
					performerConnected = false;
				}
			}

			// Runs on every remove, including when handlers remain or nothing was connected.
			GarbageCollector.SuggestCleanup();

		}
		
		/// <summary>
		/// COM event. Its name must match a method of one of the source interfaces listed in
		/// ComSourceInterfaces on this class, where \0 separates the three interface names. COM
		/// clients reach it through connection points.
		/// </summary>
		public event COMPerformerEventHandler onPerformerChanged 
		{
			add 
			{
				// Connect must come first so the adapter exists before the handler is combined
				// into it. performerNotifyAdapter is set only when the inner object implements
				// IPerformerEvents.
				ConnectToPerformerNotify();
                performerNotifyAdapter.ValueChangedDelegate
                    = (COMPerformerEventHandler)Delegate.Combine(performerNotifyAdapter.ValueChangedDelegate, value);
				
			}
			remove 
			{
				// The handler is removed before the disconnect call because that call tests the
				// list for null. In the reverse order, removing the last handler would leave the
				// adapter subscribed to the inner event.
				performerNotifyAdapter.ValueChangedDelegate
                    = (COMPerformerEventHandler)Delegate.Remove(
                    performerNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerNotify();
			}
		}
		#endregion
		
		#region performer progress

		/// <summary>
		/// True only while performerProgressNotifyAdapter is subscribed to the inner
		/// PerformerProgressChanged event.
		/// </summary>
		private bool progressConnected = false;
		private PerformerProgressNotifyAdapter performerProgressNotifyAdapter;

		/// <summary>
		/// Attaches lazily on the first COM add. The flag stays false if the inner object lacks
		/// IPerformerProgressEvents.
		/// </summary>
		private void ConnectToPerformerProgressNotify() 
		{

			if(!progressConnected) 
			{
                IPerformerProgressEvents iPerformerProgressEvents = pureInnerObject as IPerformerProgressEvents;
				
				if (iPerformerProgressEvents != null) 
				{
					performerProgressNotifyAdapter = new PerformerProgressNotifyAdapter();
                    iPerformerProgressEvents.PerformerProgressChanged += performerProgressNotifyAdapter.AdoptedEvent;
					progressConnected = true;
				}
			}
		}
		private void DisconnectFromPerformerProgressNotify() 
		{

			// Same rule as for performer notify: detach only when no COM handler is left.
			if (progressConnected && performerProgressNotifyAdapter.ValueChangedDelegate == null) 
			{
				IPerformerProgressEvents iPerformerProgressEvents = pureInnerObject as IPerformerProgressEvents;
				
				if (iPerformerProgressEvents != null) 
				{
                    iPerformerProgressEvents.PerformerProgressChanged -= performerProgressNotifyAdapter.AdoptedEvent;
					performerProgressNotifyAdapter = null;
					progressConnected = false;
				}
			}

			GarbageCollector.SuggestCleanup();

		}
		
		/// <summary>
		/// COM event for performer progress. Its name must match a method of a source interface
		/// listed in ComSourceInterfaces.
		/// </summary>
		public event COMPerformerProgressEventHandler onPerformerProgressChanged 
		{
			add 
			{
				// performerProgressNotifyAdapter is set only when the inner object implements
				// IPerformerProgressEvents.
				ConnectToPerformerProgressNotify();
                performerProgressNotifyAdapter.ValueChangedDelegate
                    = (COMPerformerProgressEventHandler)Delegate.Combine(performerProgressNotifyAdapter.ValueChangedDelegate, value);
				
			}
			remove 
			{
				// Removed before the disconnect check, which needs the list to be null after the
				// last handler leaves.
				performerProgressNotifyAdapter.ValueChangedDelegate
                    = (COMPerformerProgressEventHandler)Delegate.Remove(
                    performerProgressNotifyAdapter.ValueChangedDelegate, value);
				DisconnectFromPerformerProgressNotify();
			}

		}
		#endregion
		
		#region user progress

		/// <summary>
		/// True only while userProgressNotifyAdapter is subscribed to the inner UserProgressChanged
		/// event.
		/// </summary>
		private bool userProgressConnected = false;
		private UserProgressNotifyAdapter userProgressNotifyAdapter;

		/// <summary>
		/// Attaches lazily on the first COM add. The flag stays false if the inner object lacks
		/// IUserProgressEvents.
		/// </summary>
		private void ConnectToUserProgressNotify() 
		{

			if(!userProgressConnected) 
			{
                IUserProgressEvents iUserProgressEvents = pureInnerObject as IUserProgressEvents;
				
				if (iUserProgressEvents != null) 
				{
					userProgressNotifyAdapter = new UserProgressNotifyAdapter();
                    // This adapter uses innerDelegate and UserProgressDelegate rather than
                    // AdoptedEvent and ValueChangedDelegate. Keep connect and disconnect using the
                    // same member.
                    iUserProgressEvents.UserProgressChanged += userProgressNotifyAdapter.innerDelegate;
					userProgressConnected = true;
				}
			}
		}
		private void DisconnectToUserProgressNotify() 
		{

			// Detach only once the COM handler list is empty, as for the other two events.
			if (userProgressConnected && userProgressNotifyAdapter.UserProgressDelegate == null) 
			{
                IUserProgressEvents iUserProgressEvents = pureInnerObject as IUserProgressEvents;
				
				if (iUserProgressEvents != null) 
				{
                    iUserProgressEvents.UserProgressChanged -= userProgressNotifyAdapter.innerDelegate;
					userProgressNotifyAdapter = null;
					userProgressConnected = false;
				}
			}

			GarbageCollector.SuggestCleanup();

		}
		

		/// <summary>
		/// COM event for user progress. Its name must match a method of a source interface listed
		/// in ComSourceInterfaces.
		/// </summary>
		public event COMUserProgressEventHandler onUserProgress 
		{
			add 
			{
				// userProgressNotifyAdapter is set only when the inner object implements
				// IUserProgressEvents.
				ConnectToUserProgressNotify();
                userProgressNotifyAdapter.UserProgressDelegate
                    = (COMUserProgressEventHandler)Delegate.Combine(userProgressNotifyAdapter.UserProgressDelegate, value);
				
			}
			remove 
			{
				// Removed before the disconnect check for the same ordering reason as the other
				// events.
				userProgressNotifyAdapter.UserProgressDelegate
                    = (COMUserProgressEventHandler)Delegate.Remove(
                    userProgressNotifyAdapter.UserProgressDelegate, value);
				DisconnectToUserProgressNotify();
			}
		}
		#endregion UserProgress
		#endregion notification implementation
		
		
		/// <summary>
		/// There are two ways to get an inner object. COM activation creates it here from the named
		/// type. Otherwise it is attached through a broker, and this constructor leaves it unset.
		/// </summary>
		public CPMSDICOMImportMODPerformer()
		{
			try 
			{

				Type type = null;
				// The type is resolved by name on every construction, even when the broker path
				// creates nothing. If it resolves to null, Activator.CreateInstance throws
				// ArgumentNullException, which ends in the catch below.
				type = 
					AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Repository.Performer.DORLELIOTransferPerformer");

			
				// Decides whether this wrapper creates its own inner object or waits for one to be
				// attached.
				if(ComUtils.callContextIsExternalCOMActivation() == true)
				{
					// If it the COM runtime that is active creating this wrapper 
					// instance, attach the object to the wrapper. Otherwise it 
					// is probably a client of this class doing this instead. 
					PureDotnetObject 
						= Activator.CreateInstance(type);
				}
				else
				{
					// Otherwise we got the purely dotnet instance over a broker
				}

			} // try 
			catch (Exception e) 
			{
				// Construction failures are logged and rethrown here. The interface methods
				// instead convert exceptions with ParseException.
				throw ComUtils.LogUnexpectedError(e, true);
			} // catch 

		}

		#region Automatic COM-Registration
        /// <summary>
        /// Function called by regasm to change the registry if this object is registered with regasm.
        /// </summary>
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// The first GUID must equal the GuidAttribute on this class. Keep this call identical
			// to the one in COMUnregisterFunction apart from the leading flag.
			CustomRegistration.ComRegisterFunction(true,
                "{2433D08C-AF0A-11d3-8CCC-00C04F9DE824}",
                "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}",
                "DICOMMedia application");

		}

		/// <summary>
		/// Function called by regasm to change the registry if this object is unregistered with regasm.
		/// </summary>
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Same arguments as registration, with false. Changing a GUID or the description in
			// only one place leaves the unregistration unable to match what was registered.
			CustomRegistration.ComRegisterFunction(false, 
                "{2433D08C-AF0A-11d3-8CCC-00C04F9DE824}",
                "{B12EC293-B2D8-11d3-8CCD-00C04F9DE824}",
                "DICOMMedia application");

		}
		#endregion
	}
}
