/*
 * Exposes a .NET parameter function proxy to COM clients by forwarding calls to an inner object
 * that the base class holds as pureInnerObject. Each IPMSParameterFunctionProxy method runs the
 * same sequence: read the logging switch, log entry, cast the inner object to
 * IParameterFunctionProxy, forward the call, turn any exception into a COM-facing one with
 * ComUtils.ParseException, log exit with that exception, then rethrow it. The constructor finds
 * the inner type by name and creates it only for an external COM activation. The public event
 * subscribes one adapter to the inner object's status event when a handler is added, and
 * unsubscribes it once the last COM handler is removed.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Services.FSF.Server.FSAppl.Controllers.ParameterFunctionProxy
{
	using System;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
	using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF;
	using Zentevik.EvvaVex.Private.Base.Utilities;
	using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
	using Zentevik.EvvaVex.Private.Interfaces.Services.FSF;
	using Zentevik.EvvaVex.Public.Exceptions;

	using System.Runtime.InteropServices;
		
	/// <summary>
	/// ClassInterfaceType.None stops COM from generating a class interface, so clients reach the
	/// object only through the interfaces it implements. ComSourceInterfaces makes
	/// IPMSParameterFunctionProxyNotify the outgoing interface, so the public event below reaches
	/// clients as a COM connection point.
	/// </summary>
	[ClassInterface( ClassInterfaceType.None), ComVisible(  true ),  ComSourceInterfaces( typeof(IPMSParameterFunctionProxyNotify) ), 
	 	Guid( "1B207261-7345-46b0-9DB8-85300F862560" ), ProgId("CPMSParameterFunctionProxy.FSFDotNet.EVM")]
	public class CPMSParameterFunctionProxyFSFDotNet : ComBaseWrapper, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.FSF.IPMSParameterFunctionProxy
	{

		/// <summary>
		/// The cast is repeated on every access and yields null when the inner object lacks
		/// IParameterFunctionProxy, which sends each method to its FailException branch.
		/// </summary>
		private IParameterFunctionProxy IParameterFunctionProxyRef
		{
			get { return pureInnerObject as IParameterFunctionProxy; }
		}
		
        void IPMSParameterFunctionProxy.Init(String psiName, String fscName, String psName, String sessionId) {
			// Holds the converted exception so the rethrow can wait until the exit log has
			// recorded it.
			Exception toRaise = null;
			// Read once per call, so entry and exit logging are either both written or both
			// skipped.
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.Init";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.Init(psiName, fscName, psName, sessionId);
				}
				else
				{
					// Thrown inside the try, so it goes through the same conversion and exit
					// logging as failures from the inner object.
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef");
				}
			}
			catch(Exception e) {
				// Every exception, including the FailException above, is replaced by what
				// ParseException returns, and that is what the caller receives.
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.Init", toRaise);
				}
			}
			// Thrown after the finally block so LogExit has already seen the exception. When
			// toRaise is null the call returns normally.
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Uses the same sequence as Init. The integer role is passed on unchanged and is not
        /// checked here.
        /// </summary>
        void IPMSParameterFunctionProxy.LoadFromService(int eRole) {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.LoadFromService";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					// Any failure inside the inner load is converted and rethrown like the
					// failures in Init.
					IParameterFunctionProxyRef.LoadFromService(eRole);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.LoadFromService", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Mirrors LoadFromService and forwards the same kind of role value for the store
        /// direction.
        /// </summary>
        void IPMSParameterFunctionProxy.StoreToService(int eRole) {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.StoreToService";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.StoreToService(eRole);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.StoreToService", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// The file name goes to the inner object as given, with no null or path check at this
        /// level.
        /// </summary>
        void IPMSParameterFunctionProxy.LoadFromFile(string rsFileName) {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.LoadFromFile";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.LoadFromFile(rsFileName);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef ");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.LoadFromFile", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Same sequence as LoadFromFile. Where and how the file is written is decided entirely by
        /// the inner object.
        /// </summary>
        void IPMSParameterFunctionProxy.StoreToFile(string rsFileName) {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.StoreToFile";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.StoreToFile(rsFileName);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef ");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.StoreToFile", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Takes no arguments, so the outcome is a normal return or a converted exception.
        /// </summary>
        void IPMSParameterFunctionProxy.ValidateInService() {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.ValidateInService";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.ValidateInService();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.ValidateInService", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Forwards a continue request and wraps it with the same logging and exception conversion.
        /// </summary>
        void IPMSParameterFunctionProxy.Continue() {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.Continue";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.Continue();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef ");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.Continue", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Forwards a cancel request, with a failure surfacing as the exception from
        /// ParseException.
        /// </summary>
        void IPMSParameterFunctionProxy.Cancel() {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.Cancel";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.Cancel();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.Cancel", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
        /// <summary>
        /// Calls Dispose on the inner object only. The event adapter and the connection flag are
        /// left as they are.
        /// </summary>
        void IPMSParameterFunctionProxy.Dispose() {
			Exception toRaise = null;
			bool log = ComUtils.EntryExitLogging("IPMSParameterFunctionProxy");
			try {
				const String cmName = "IPMSParameterFunctionProxy.Dispose";
				if (log)
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, cmName);
				if (null != IParameterFunctionProxyRef)
				{
					IParameterFunctionProxyRef.Dispose();
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IParameterFunctionProxyRef");
				}
			}
			catch(Exception e) {
				toRaise = ComUtils.ParseException(e);
			}
			finally {
				if (log) {
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSParameterFunctionProxy.Dispose", toRaise);
				}
			}
			if (toRaise != null)
				throw toRaise;
		}
		/// <summary>
		/// Created on the first subscription. It is null before that and set back to null after a
		/// disconnect, so a new subscription builds a fresh adapter.
		/// </summary>
		ParameterFunctionProxyNotifyAdapter parameterFuctionProxyNotifyAdapter = null;
		/// <summary>
		/// Prevents a second attach to the inner event when several COM handlers are added.
		/// </summary>
		bool parameterFunctionProxyChangedConnected = false;
		/// <summary>
		/// Connect to parameterFunctionProxyChangedNotify event
		/// </summary>
		private void ConnectToPrarameterFunctionProxyChangedNotify()
		{
			// Only the first add attaches the adapter. Later adds just extend the adapter's
			// delegate list.
			if( parameterFunctionProxyChangedConnected == false )
			{
				IParameterFunctionProxyEvents ipfproxy = pureInnerObject as IParameterFunctionProxyEvents;
				
				// When the inner object does not implement IParameterFunctionProxyEvents, no
				// adapter is created and the flag stays false.
				if( ipfproxy != null )
				{
					parameterFuctionProxyNotifyAdapter = new ParameterFunctionProxyNotifyAdapter();
					ipfproxy.ParameterFunctionProxyStatusChangedEvent += new ParameterFunctionProxyEventHandler(parameterFuctionProxyNotifyAdapter.AdoptedProxyChangedEvent);
					parameterFunctionProxyChangedConnected = true;
				}
			}
		}

		/// <summary>
		/// Disconnect to parameterFunctionProxyChangedNotify event
		/// </summary>
		private void DisconnectToParameterFunctionProxyChangedNotify()
		{
			// Detaches only when the adapter is attached and its delegate list is empty, which
			// means the last COM handler has just been removed.
			if (parameterFunctionProxyChangedConnected == true && (parameterFuctionProxyNotifyAdapter.ValueChangedProxyDelegate == null))
			{
				IParameterFunctionProxyEvents ipfproxy = pureInnerObject as IParameterFunctionProxyEvents;
				
				if( ipfproxy != null )
				{
					// A newly built delegate can remove the earlier one because delegate equality
					// compares target and method, not instance.
					ipfproxy.ParameterFunctionProxyStatusChangedEvent -= new ParameterFunctionProxyEventHandler(parameterFuctionProxyNotifyAdapter.AdoptedProxyChangedEvent);
					parameterFunctionProxyChangedConnected = false;
					// Clearing the adapter makes the next add create a new one instead of reusing
					// the detached one.
					parameterFuctionProxyNotifyAdapter = null;
				}
			}
			// Runs on every remove, even when the adapter stays attached because handlers remain.
			GarbageCollector.SuggestCleanup(); //because of the event delegate
		}

        /// <summary>
        /// Event declaration for the Notification
        /// </summary>
		public event COMParameterFunctionProxyEventHandler OnParameterFunctionProxyChanged {
			// Connect runs first so the adapter exists before the handler is added to it.
			add { ConnectToPrarameterFunctionProxyChangedNotify(); parameterFuctionProxyNotifyAdapter.ValueChangedProxyDelegate   += value; }
			// The handler is removed before the disconnect check, so that check sees an empty list
			// once the last handler is gone. For example, with two handlers added there is one
			// attachment; removing one leaves it attached, and removing the second detaches it.
			remove { parameterFuctionProxyNotifyAdapter.ValueChangedProxyDelegate -= value; DisconnectToParameterFunctionProxyChangedNotify(); }
		}
	
		/// <summary>
		/// Constructor of the wrapper class aggregating the original object implementation.
		/// The inner object is only created when the call context is an external COM activation.
		/// </summary>
		public CPMSParameterFunctionProxyFSFDotNet()
		{	
			try	{
				Type innerType = null;
				// The inner type is resolved by full name on every construction, even when no
				// instance is created.
				innerType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Services.FSF.Server.FSAppl.Controllers.ParameterFunctionProxy.ParameterFunctionProxy");	
				// For any other call context, this constructor leaves PureDotnetObject unset.
				if ( ComUtils.callContextIsExternalCOMActivation() )	
				 {
					 PureDotnetObject = Activator.CreateInstance(innerType);
				 }
			}
			catch(Exception e) {
				// Construction failures are not converted by ParseException. What
				// LogUnexpectedError returns is thrown instead.
				throw ComUtils.LogUnexpectedError(e, true);
			}
		}
		
		// ------------------------------------------------
		// COM registration function(s)
		// ------------------------------------------------
		[ComRegisterFunction]
		public static void COMRegisterFunction(Type type)
		{
			// The first GUID matches the class Guid attribute. The true flag selects registration,
			// and the second GUID and the description are passed through unchanged.
			CustomRegistration.ComRegisterFunction(true, "{1B207261-7345-46b0-9DB8-85300F862560}","{0E50C343-FBBF-4642-8ECE-9D3FF43B5420}","ParameterFunction Proxy");
		}

		// ------------------------------------------------
		// COM unregistration function(s)
		// ------------------------------------------------
		[ComUnregisterFunction]
		public static void COMUnregisterFunction(Type type)
		{
			// Calls the same routine with the same arguments and false, so the entries it removes
			// match the ones registration created.
			CustomRegistration.ComRegisterFunction(false, "{1B207261-7345-46b0-9DB8-85300F862560}","{0E50C343-FBBF-4642-8ECE-9D3FF43B5420}","ParameterFunction Proxy");
		} 
	}
}
