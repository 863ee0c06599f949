using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Interfaces.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Utilities.Brokering
{	
	/// <summary>
	/// This wraps Zentevik.EvvaVex.Private.Utilities.Brokering.ComponentFactory to serve as a raw COM class with parameters
	/// maintaining those specified in the original class constructors.
	/// It wraps the corresponding managed class by aggregating an object of it to expose its (COM-enabled) interfaces by delegating calls to it.
	/// This is created dynamically on-the-fly and compiled in-memory by the DynamicWrapperCompiler.
	/// Note the important CallNewOnConstruction attribute that is applied. This means that it requires a particular non-default constructor in that class
	/// that takes a parameter. This will be called by this wrapper in the constructor (using the same types).
	/// You can turn off CallNewOnConstruction if construction is not desired.
	/// Note that this depends on the correct inteface hierarchy defined in the original class. Changes made later in the original class may require
	/// changes to the interface hierarchy and then those will need to be changed here as well.
	/// 
	/// Support note: A common error returned is like 'COM class does not support such and such interface (for example, 'IFoo').'
	/// Likely causes: 
	/// (1) The managed class does not support IFoo
	/// (2) Either this class is aggregating the wrong class that does not implement IFoo, or this class' ctor should have called CallNew.
	/// This class tried to query for IFoo but failed because that interface was either not implemented or not exposed.
	/// It is also possible that the above may result because no pureInnerObject is present, which is very possible if COMActivationContext.IsExternalCOMActivation()
	/// returns true for an internal case. Usually, pureInnerObject is created by MIP boostrapping as per the CLRActivationAttributes.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)] // Make sure no default interface is generated
	[Guid("B7E036E1-742A-44a0-B37A-864C02EA8694")]
	[ProgId("CPMSComponentFactory.EVM")]
	[ComVisible(true)]

	public class CPMSComponentFactory: ComBaseWrapper, IPMSComponentFactory
	{
		// ctor proper specifications: 
		// No need to put attributes on ctor nor for any args of it (even objects), since those are on the class. 

		/// <summary>
		/// Get pure MIP obect
		/// </summary>
		private Zentevik.EvvaVex.Private.Interfaces.Utilities.IFactory IFactoryRef 
		{
			get
			{ 
				// Returns null when the inner object is missing or does not implement IFactory.
				return pureInnerObject as Zentevik.EvvaVex.Private.Interfaces.Utilities.IFactory; // cast as same so no need to caste each time.                   
			}
		}
	
		#region IPMSComponentFactory Member

		// Interface inherited: Zentevik::EvvaVex::Private::Base::Com2dotnet::Ipms::Utilities::IPMSComponentFactory

		void Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Utilities.IPMSComponentFactory.CreateInstance(string ucl, ref Guid riid, out IntPtr ppICompFactory)
		{
			// The out pointer is zeroed first, so a failed call hands the COM caller a null
			// pointer.
			ppICompFactory = IntPtr.Zero;
			Exception exc = null;
			// The logging switch is read once into a local. Entry and exit are therefore logged as
			// a pair even if the setting changes during the call.
			bool isLoggingActive = ComUtils.EntryExitLogging("IPMSComponentFactory");
			try
			{
				if (isLoggingActive) ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSComponentFactory.CreateInstance");
				object CreateInstanceResult = null;
				if (IFactoryRef != null)
				{
					CreateInstanceResult = IFactoryRef.CreateInstance(ucl);
				}
				else
				{
					throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IFactoryRef or IPMSComponentFactoryRef");
				}
				// The created object is handed back as the interface named by riid.
				ComUtils.returnPureAsRequestedCOMInterface(CreateInstanceResult, riid, ref ppICompFactory);
			}
			catch (Exception e)
			{
				exc = ComUtils.ParseException(e);
			}
			finally
			{
				if (isLoggingActive)
				{
					// Exit is logged with the converted exception, if there is one, before that
					// exception is rethrown below.
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSComponentFactory.CreateInstance", exc);
				}
			}
			if (exc != null)
			{
				throw exc;
			}
		}

		#endregion

		#region ctors

		/// <summary>
		/// Constructor that allows no parameters. Uses a built in object reference if present; otherwise creates one.
		/// </summary>
		public CPMSComponentFactory():base()
		{	
			// aggregate a new object of the pure dotnet class that this wrapper wraps 
			try
			{
				// Bootstrapping runs on every construction, whatever the activation context. Its
				// result only decides whether a Factory is created.
				bool bBootStrapped = Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping.BootStrap.Init();
				if (ComUtils.callContextIsExternalCOMActivation()) // Only do this in this case, since otherwise, the outer class will take care of setting this property
				{
					// Figure out, since this is most likely called via factory.createInstance with componentname
					if (bBootStrapped) 
					{
						// When Init returns false, no inner object is created here, even on
						// external activation.
						this.PureDotnetObject = new Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Factory();
					} 
				} 
				// Interfaces will be extracted on demand later and run-time cast automatically when the property IFactoryRef is called.
			}
			catch (Exception e)
			{
		
				throw ComUtils.LogUnexpectedError(e, true);
			}

		}
	
		#endregion

		#region Custom registration
		/// <summary>
		/// Must match the Guid attribute on this class. Registration and unregistration both use
		/// it.
		/// </summary>
		private static readonly String CLSIDGuid = "{B7E036E1-742A-44a0-B37A-864C02EA8694}";
		/// <summary>
		/// Category passed with the CLSID to CustomRegistration for both registration and
		/// unregistration.
		/// </summary>
		private static readonly String CatIDGuid = "{EC9AE4B4-9453-4b14-921C-5857EC05E5DE}";
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(true, CLSIDGuid, CatIDGuid, "MIP Component factory");
		}
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			CustomRegistration.ComRegisterFunction(false, CLSIDGuid, CatIDGuid, "MIP Component factory");
		}

		#endregion
	}



}
