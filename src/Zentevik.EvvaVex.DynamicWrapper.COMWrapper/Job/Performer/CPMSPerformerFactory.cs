/*
 * Exposes a .NET performer factory to COM clients through the IPMSPerformerFactory interface. The
 * constructor looks up the factory type by name and creates it only when COM activates the object
 * from outside. createPerformerOfType hands the performer type string to the inner factory, then
 * returns the result as a pointer to the interface the caller asked for. Any exception is held
 * until entry/exit logging has finished, then thrown again. The static registration hooks add or
 * remove the class's COM registration.
 */
using System;
using System.Runtime.InteropServices;

using Zentevik.EvvaVex.Private.Base.Utilities.Logging;
using Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Performer;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Performer
{
   [ComVisible(true)]
   [ProgId("CPMSPerformerFactory.EVM")]
   [ClassInterface(ClassInterfaceType.None)]
   [Guid("53DB4561-11DC-11d4-8D08-00C04F9DE824")]
   public class CPMSPerformerFactory : ComBaseWrapper, IPMSPerformerFactory
   {
      /// <summary>
      /// The "as" cast gives null when the inner object does not implement IPerformerFactory, and
      /// the method below checks for that case.
      /// </summary>
      private IPerformerFactory IPerformerFactoryRef { get { return pureInnerObject as IPerformerFactory; } }
      void IPMSPerformerFactory.createPerformerOfType(string performerType, ref Guid riid, out IntPtr ppIPerformer)
      {
         // The out pointer is set to zero first, so a failed call leaves the caller with a null
         // pointer.
         ppIPerformer = IntPtr.Zero;
         Exception exc = null;
         Boolean isTraceMethodEnabled = ComUtils.EntryExitLogging("IPMSPerformerFactory");
         try
         {
            if (isTraceMethodEnabled)
            {
               ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSPerformerFactory.createPerformerOfType");
            }
            Object result = null;
            if (IPerformerFactoryRef != null)
            {
               result = IPerformerFactoryRef.CreatePerformerOfType(performerType);
            }
            else
            {
               throw new FailException(string.Concat(pureInnerObject.GetType().FullName, " does not support interfaces IPerformerFactoryRef "));
            }
            ComUtils.returnPureAsRequestedCOMInterface(result, riid, ref ppIPerformer);
         }
         catch (Exception exception)
         {
            // The parsed exception is stored, not thrown here, so the finally block can pass it to
            // the exit log before it is thrown.
            exc = ComUtils.ParseException(exception);
         }
         finally
         {
            if (isTraceMethodEnabled)
            {
               ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSPerformerFactory.createPerformerOfType", exc);
            }
         }
         if (exc != null) { throw exc; }
      }


      public CPMSPerformerFactory()
      {
         try
         {
            Type type = null;
            type = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Base.Job.Performer.PerformerFactory");
            // The factory instance is created only for external COM activation; in other cases the
            // constructor leaves it unset.
            if (ComUtils.callContextIsExternalCOMActivation())
            {
               PureDotnetObject = Activator.CreateInstance(type);
            }
         }
         catch (Exception e)
         {
            throw ComUtils.LogUnexpectedError(e, true);
         }
      }


      [ComRegisterFunction()]
      public static void COMRegisterFunction(Type type)
      {
         // The GUID matches the class's Guid attribute; passing true registers the class.
         CustomRegistration.ComRegisterFunction(true, "{53DB4561-11DC-11d4-8D08-00C04F9DE824}", "{6A8EE921-643B-11d3-8C9F-00C04F9DE824}", "JobHandling application");
      }


      [ComUnregisterFunction()]
      public static void COMUnregisterFunction(Type type)
      {
         // The same call with false removes the registration.
         CustomRegistration.ComRegisterFunction(false, "{53DB4561-11DC-11d4-8D08-00C04F9DE824}", "{6A8EE921-643B-11d3-8C9F-00C04F9DE824}", "JobHandling application");
      }
   }
}
