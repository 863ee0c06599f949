/*
 * Exposes a COM-visible job scheduler object that forwards each COM call to an inner .NET
 * scheduler, reached through pureInnerObject cast to Scheduler.IJobScheduler. Every interface
 * method follows the same shape: optional entry logging, a check that the inner object supports
 * the interface, the forwarded call, conversion of any exception through ComUtils.ParseException,
 * exit logging with that exception, and a rethrow after the finally block. Incoming COM interface
 * pointers are checked against an expected GUID and wrapped by PureDotnetWrapperFactory, and
 * results go back as the interface the caller asked for. Two COM events attach to the inner
 * object's .NET events through adapters only while at least one COM handler is registered.
 */
namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Scheduler
{
    using InterfaceLd=System.Runtime.InteropServices;
    using System;
    using System.Runtime.InteropServices;

    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Brokering = Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Base.Utilities;
    using Zentevik.EvvaVex.Public.Interfaces.Log;
    using log = Zentevik.EvvaVex.Public.Interfaces.Log;
    using Zentevik.EvvaVex.Public.Interfaces.Job;
    using Performer = Zentevik.EvvaVex.Public.Interfaces.Job.Performer;
    using Queue = Zentevik.EvvaVex.Public.Interfaces.Job.Queue;
    using Scheduler = Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler;
    using NotificationAdapters = Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework.NotificationAdapters;
    using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler;

    /// <summary>
    /// ComSourceInterfaces takes two source interfaces in one string, separated by a null
    /// character. COM interop matches the public events of this class to methods of those
    /// interfaces by name, so renaming an event breaks its COM connection. ClassInterfaceType.None
    /// means only the implemented interfaces are exposed, with no generated class interface. The
    /// Guid must stay equal to the class id string passed by the registration functions at the end
    /// of the class.
    /// </summary>
    [
    InterfaceLd.ComSourceInterfaces("Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Queue.IPMSJobQueueEligibleJobNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5\0Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Job.Scheduler.IPMSJobSchedulerNotify, Zentevik.EvvaVex.Private.Base.Com2Dotnet.Interface, Version=10.1.1.2, Culture=neutral, PublicKeyToken=223d991ebf2e6ef5"),
    InterfaceLd.ComVisible(true),
    InterfaceLd.Guid("3FFB4833-B9AE-11D2-98AE-0060080C2762"),
    InterfaceLd.ClassInterface(InterfaceLd.ClassInterfaceType.None),
    InterfaceLd.ProgId("CPMSJobScheduler.EVM")
    ]
    public class CPMSJobScheduler: ComBaseWrapper, IPMSJobScheduler
    {
      #region IPMSJobScheduler members

      /// <summary>
      /// Forwards to the inner scheduler's EnabledMode. The pattern here repeats in every interface
      /// method below: a failure is caught, converted, logged on exit and only then thrown, so the
      /// exit log always records the outcome before the caller sees the error.
      /// </summary>
      void IPMSJobScheduler.enabledMode()
      {
         // Holds the converted exception across the finally block, so LogExit can receive it and
         // it can be thrown once logging is done.
         System.Exception exception = null;
         // Read once per call, so a matching exit entry is written for every entry entry, even if
         // the setting changes mid-call.
         bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

         try
         {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.enabledMode");
            }
            // IJobSchedulerRef is null when the inner object does not implement the scheduler
            // interface; that case becomes a FailException, which then takes the same catch and
            // log path as any other error.
            if (IJobSchedulerRef != null)
            {
               IJobSchedulerRef.EnabledMode();
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
         }
         catch (System.Exception e)
         {
             // What gets logged and rethrown is the result of ParseException, not the original
             // exception e.
             exception = ComUtils.ParseException(e);
         }
         finally
         {
             if (logging == true)
             {
                 ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.enabledMode", exception);
             }
         }

         // Thrown outside the try so the catch does not capture it a second time, and after
         // finally so the exit log has already been written.
         if (exception != null)
         {
            throw exception;
         }
      }//end enabledMode

      /// <summary>
      /// Forwards to DisabledMode with the same capture, log and rethrow sequence as enabledMode.
      /// </summary>
      void IPMSJobScheduler.disabledMode()
      {
         System.Exception exception = null;
         bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

         try
         {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.disabledMode");
            }
            if (IJobSchedulerRef != null)
            {
               IJobSchedulerRef.DisabledMode();
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
         }
         catch (System.Exception e)
         {
             exception = ComUtils.ParseException(e);
         }
         finally
         {
             if (logging == true)
             {
                 ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.disabledMode", exception);
             }
         }

         if (exception != null)
         {
            throw exception;
         }
      }//end disabledMode

      /// <summary>
      /// The int from COM is cast straight to the DisablingMode enum. A C# enum cast does not
      /// validate, so any int, including values with no named member, reaches the inner scheduler
      /// unchanged.
      /// </summary>
      void IPMSJobScheduler.setDisablingMode(int mode)
      {
         System.Exception exception = null;
         bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

         try
         {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.setDisablingMode");
            }
            if (IJobSchedulerRef != null)
            {
               IJobSchedulerRef.DisablingMode = (Zentevik.EvvaVex.Public.Interfaces.Job.Queue.DisablingMode) mode;
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
         }
         catch (System.Exception e)
         {
             exception = ComUtils.ParseException(e);
         }
         finally
         {
             if (logging == true)
             {
                 ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.setDisablingMode", exception);
             }
         }

         if (exception != null)
         {
            throw exception;
         }
      }//end setDisablingMode

      /// <summary>
      /// The status int goes to get_NrJobs unchanged, and the count is returned through the out
      /// parameter.
      /// </summary>
      void IPMSJobScheduler.getNrJobs(int status, out int pNrJobs) 
      {
          // Preset so the COM caller sees 0 rather than an unassigned value when the call fails.
          pNrJobs = 0;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getNrJobs");
            }
            if (IJobSchedulerRef != null)
            {
               pNrJobs = IJobSchedulerRef.get_NrJobs(status);
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
              if (logging == true)
              {
                  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getNrJobs", exception);
              }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end GetNrJobs

      /// <summary>
      /// Reads MaxConcurrency from the inner scheduler. The out value stays 0 on failure.
      /// </summary>
      void IPMSJobScheduler.getMaxConcurrency(out int pMaxConcur) 
      {
          pMaxConcur = 0;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getMaxConcurrency");
            }
            if (IJobSchedulerRef != null)
            {
               pMaxConcur = IJobSchedulerRef.MaxConcurrency;
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
              if (logging == true)
              {
                  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getMaxConcurrency", exception);
              }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end GetMaxConcurrency

      /// <summary>
      /// Mirrors setDisablingMode by casting the enum back to int, so a value written through
      /// setDisablingMode, for example 2, reads back as 2.
      /// </summary>
      void IPMSJobScheduler.getDisablingMode(out int pMode) 
      {
          pMode = 0;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getDisablingMode");
            }
            if (IJobSchedulerRef != null)
            {
               pMode = (int) IJobSchedulerRef.DisablingMode; 
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
              if (logging == true)
              {
                  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getDisablingMode", exception);
              }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end getDisablingMode

      /// <summary>
      /// Maps the inner bool to the COM integer flag: true gives 1, false gives 0. The flag also
      /// stays 0 on failure.
      /// </summary>
      void IPMSJobScheduler.isDisabled(out int pFlag) 
      {
          pFlag = 0;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.isDisabled");
            }
            if (IJobSchedulerRef != null)
            {
               pFlag = IJobSchedulerRef.IsDisabled ? 1 : 0;
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
              if (logging == true)
              {
                  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.isDisabled", exception);
              }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end isDisabled

      /// <summary>
      /// riid1 describes the incoming pIPerformer pointer, and riid2 names the interface the caller
      /// wants for the returned job. ppIJob stays IntPtr.Zero unless every step succeeds.
      /// </summary>
      void IPMSJobScheduler.getJob(ref Guid riid1, IntPtr pIPerformer, ref Guid riid2, out IntPtr ppIJob) 
      {
          ppIJob = IntPtr.Zero;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
             if (logging == true)
             {
                ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getJob");
             }

                // Rejects a performer pointer whose stated interface id is not the performer GUID
                // before the pointer is wrapped; the resulting exception goes through the normal
                // catch and log path.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSPerformerGuid);
                // Turns the raw COM pointer into a .NET object by way of the wrapper factory,
                // which is keyed by the string CPMSPerformer.
                object p1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPerformer, "CPMSPerformer");
                object pureObject4 = null;
                if (IJobSchedulerRef != null)
                {
                   // Because of the as cast, a wrapper that does not implement IPerformer reaches
                   // GetJob as null instead of throwing here.
                   pureObject4 = IJobSchedulerRef.GetJob((p1 as Zentevik.EvvaVex.Public.Interfaces.Job.Performer.IPerformer));
                }
                else
                {
                   throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
                }
                // Reached only after GetJob returns. It converts the .NET result into the
                // interface named by riid2 and writes it to ppIJob.
                ComUtils.returnPureAsRequestedCOMInterface(pureObject4, riid2, ref ppIJob);
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
             if (logging == true)
             {
                ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getJob", exception);
             }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end getJob

      /// <summary>
      /// The reverse lookup of getJob: a job pointer comes in, checked against the job GUID and
      /// wrapped as CPMSJob, and the performer comes back as the interface named by riid2.
      /// </summary>
      void IPMSJobScheduler.getPerformer(ref Guid riid1, IntPtr pIJob, ref Guid riid2, out IntPtr ppIPerformer) 
      {
          ppIPerformer = IntPtr.Zero;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
             if (logging == true)
             {
                ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformer");
             }

                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSJobGuid);
                object p1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJob, "CPMSJob");
                object pureObject4 = null;
                if (IJobSchedulerRef != null)
                {
                   pureObject4 = IJobSchedulerRef.GetPerformer((p1 as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJob));
                }
                else
                {
                   throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureObject4, riid2, ref ppIPerformer);
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
             if (logging == true)
             {
                ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformer", exception);
             }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end getPerformer

      /// <summary>
      /// There is no input pointer here, so no GUID check is done; riid only selects the interface
      /// for the returned performer collection.
      /// </summary>
      void IPMSJobScheduler.getPerformers(ref Guid riid, out IntPtr ppIOrderedCollection) 
      {
          ppIOrderedCollection = IntPtr.Zero;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
             if (logging == true)
             {
                ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformers");
             }

                object pureObject3 = null;
                if (IJobSchedulerRef != null)
                {
                   pureObject3 = IJobSchedulerRef.Performers;
                }
                else
                {
                   throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureObject3, riid, ref ppIOrderedCollection);
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
             if (logging == true)
             {
                ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getPerformers", exception);
             }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end getPerformers

      /// <summary>
      /// Works like getPerformers but returns the inner scheduler's Queues collection as the
      /// interface named by riid.
      /// </summary>
      void IPMSJobScheduler.getQueues(ref Guid riid, out IntPtr ppIOrderedCollection) 
      {
          ppIOrderedCollection = IntPtr.Zero;
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
             if (logging == true)
             {
                ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getQueues");
             }

                object pureObject3 = null;
                if (IJobSchedulerRef != null)
                {
                   pureObject3 = IJobSchedulerRef.Queues;
                }
                else
                {
                   throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
                }
                ComUtils.returnPureAsRequestedCOMInterface(pureObject3, riid, ref ppIOrderedCollection);
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
             if (logging == true)
             {
                ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.getQueues", exception);
             }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end getQueues

      /// <summary>
      /// Checks the queue pointer's interface id against the job queue GUID, wraps it as
      /// CPMSJobQueue and hands it to AddQueue. There is no output parameter.
      /// </summary>
      void IPMSJobScheduler.addQueue(ref Guid riid, IntPtr pIJobQueue) 
      {
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
             if (logging == true)
             {
                ComUtils.LogEntry (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.addQueue");
             }

                ComUtils.CheckGUIDAndThrowException(riid, ComUtils.IPMSJobQueueGuid);
                object p1 = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIJobQueue, "CPMSJobQueue");
                if (IJobSchedulerRef != null)
                {
                   IJobSchedulerRef.AddQueue((p1 as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueue));
                }
                else
                {
                   throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
                }
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
             if (logging == true)
             {
                ComUtils.LogExit (this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.addQueue", exception);
             }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end addQueue

      /// <summary>
      /// Passes both limits to Init unchanged; no range checking is done at this level.
      /// </summary>
      void IPMSJobScheduler.init(int maxConcurrency, int maxRetryCount) 
      {
          System.Exception exception = null;
          bool logging = ComUtils.EntryExitLogging("IPMSJobScheduler");

          try
          {
            if (logging == true)
            {
               ComUtils.LogEntry(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.init");
            }
            if (IJobSchedulerRef != null)
            {
               IJobSchedulerRef.Init(maxConcurrency, maxRetryCount);
            }
            else
            {
               throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces " + "IJobSchedulerRef" + " " );
            }
          }
          catch (System.Exception e)
          {
              exception = ComUtils.ParseException(e);
          }
          finally
          {
              if (logging == true)
              {
                  ComUtils.LogExit(this.GetType().Assembly.FullName, this.GetType().Name, "IPMSJobScheduler.init", exception);
              }
          }

          if (exception != null)
          {
             throw exception;
          }
      }//end init


      /// <summary>
      /// Evaluated on every access with an as cast rather than cached, so each call sees the
      /// current inner object. It returns null when that object does not implement IJobScheduler.
      /// </summary>
      private Scheduler.IJobScheduler IJobSchedulerRef
      {
         get
         {
            return  pureInnerObject as Scheduler.IJobScheduler;
         }
      }//end IJobSchedulerRef

      #endregion IPMSJobScheduler members

      #region JobQueueEligibleJobNotify

      /// <summary>
      /// Created on the first subscription. It holds the combined COM handlers in
      /// EligibleJobDelegate, and its AoptedEvent is the handler attached to the inner event.
      /// </summary>
      private NotificationAdapters.JobQueueEligibleJobNotifyAdapter eligibleJobNotifyAdapter;
      /// <summary>
      /// True while the adapter is attached to the inner JobQueueEligibleJob event. It keeps
      /// repeated subscriptions from attaching the adapter more than once.
      /// </summary>
      private bool eligibleConnected;

      /// <summary>
      /// If the inner object does not implement IJobQueueEligibleJobEvents, nothing is attached and
      /// the flag stays false.
      /// </summary>
      private void ConnectToJobQueueEligibleJobNotify()
      {
          if (!eligibleConnected)
          {
              Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueueEligibleJobEvents dotNetMode = (this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueueEligibleJobEvents);
              if (dotNetMode != null)
              {
                  eligibleJobNotifyAdapter = new NotificationAdapters.JobQueueEligibleJobNotifyAdapter();
                  dotNetMode.JobQueueEligibleJob += this.eligibleJobNotifyAdapter.AoptedEvent;
                  eligibleConnected = true;
              }
          }
      }

      /// <summary>
      /// Detaches only when no COM handlers remain. With two handlers added, the first removal
      /// leaves one and stays connected, while the second leaves the delegate null, so the adapter
      /// is unhooked, dropped and the flag reset.
      /// </summary>
      private void DisconnectToJobQueueEligibleJobNotify()
      {
          if (eligibleConnected)
          {
              if (eligibleJobNotifyAdapter.EligibleJobDelegate == null)
              {
                  Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueueEligibleJobEvents dotNetMode = (this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Queue.IJobQueueEligibleJobEvents);
                  if (dotNetMode != null)
                  {
                      dotNetMode.JobQueueEligibleJob -= this.eligibleJobNotifyAdapter.AoptedEvent;
                      this.eligibleJobNotifyAdapter = null;
                      eligibleConnected = false;
                  }
              }
          }
          // Runs on every removal, whether or not the adapter was detached.
          GarbageCollector.SuggestCleanup();
      }

      /// <summary>
      /// COM-facing event whose add and remove manage the adapter's delegate list and the lazy
      /// connection to the inner object.
      /// </summary>
      public event NotificationAdapters.COMJobQueueEligibleJobEventHandler onJobQueueEligibleJobAvailable
      {
         add
         {
            // Connecting first ensures the adapter exists on the first subscription before the
            // handler is combined into it.
            ConnectToJobQueueEligibleJobNotify();
            // Delegate.Combine appends, so adding the same handler twice registers it twice, and
            // Delegate.Remove later takes out only its last occurrence.
            eligibleJobNotifyAdapter.EligibleJobDelegate = (NotificationAdapters.COMJobQueueEligibleJobEventHandler)Delegate.Combine(eligibleJobNotifyAdapter.EligibleJobDelegate, value);
         }
         remove
         {
            // Removal comes before disconnecting so the null check in
            // DisconnectToJobQueueEligibleJobNotify sees the list that remains.
            eligibleJobNotifyAdapter.EligibleJobDelegate = (NotificationAdapters.COMJobQueueEligibleJobEventHandler)Delegate.Remove(eligibleJobNotifyAdapter.EligibleJobDelegate, value);
            DisconnectToJobQueueEligibleJobNotify();
         }
      }
      #endregion JobQueueEligibleJobNotify

      #region JobSchedulerNotify

      /// <summary>
      /// Same role as the eligible job adapter, but for the inner JobSchedulerChanged event. COM
      /// handlers collect in JobSchedulerChangedDelegate.
      /// </summary>
      private NotificationAdapters.JobSchedulerNotifyAdapter jobSchedulerNotifyAdapter;
      /// <summary>
      /// True while AdoptedEvent is attached to the inner JobSchedulerChanged event.
      /// </summary>
      private bool jobSchedulerChangedConnected;

      /// <summary>
      /// Attaches once, and only if the inner object implements IJobSchedulerEvents.
      /// </summary>
      private void ConnectToJobSchedulerChangedNotify()
      {
          if (!jobSchedulerChangedConnected)
          {
              Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler.IJobSchedulerEvents dotNetMode = (this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler.IJobSchedulerEvents);
              if (dotNetMode != null)
              {
                  jobSchedulerNotifyAdapter = new NotificationAdapters.JobSchedulerNotifyAdapter();
                  dotNetMode.JobSchedulerChanged += jobSchedulerNotifyAdapter.AdoptedEvent;
                  jobSchedulerChangedConnected = true;
              }
          }
      }

      /// <summary>
      /// Unhooks and drops the adapter only after the last COM handler has been removed, then asks
      /// for cleanup in every case.
      /// </summary>
      private void DisconnectToJobSchedulerChangedNotify()
      {
          if (jobSchedulerChangedConnected)
          {
              if (jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate == null)
              {
                  Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler.IJobSchedulerEvents dotNetMode = (this.pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.Job.Scheduler.IJobSchedulerEvents);
                  if (dotNetMode != null)
                  {
                      dotNetMode.JobSchedulerChanged -= jobSchedulerNotifyAdapter.AdoptedEvent;
                      this.jobSchedulerNotifyAdapter = null;
                      jobSchedulerChangedConnected = false;
                  }
              }
          }
          GarbageCollector.SuggestCleanup();
      }

      /// <summary>
      /// Follows the same order as onJobQueueEligibleJobAvailable: connect before Combine on add,
      /// and Remove before disconnect on remove.
      /// </summary>
      public event NotificationAdapters.COMJobSchedulerEventHandler onJobSchedulerChanged
      {
         add
         {
            ConnectToJobSchedulerChangedNotify();
            jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate = (NotificationAdapters.COMJobSchedulerEventHandler)Delegate.Combine(jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate, value);
         }
         remove
         {
            jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate = (NotificationAdapters.COMJobSchedulerEventHandler)Delegate.Remove(jobSchedulerNotifyAdapter.JobSchedulerChangedDelegate, value);
            DisconnectToJobSchedulerChangedNotify();
         }
      }
      #endregion JobSchedulerNotify

      /// <summary>
      /// The implementation type is resolved by its full name through AssemblyUtil. An instance is
      /// created only when ComUtils reports an external COM activation; otherwise this constructor
      /// leaves PureDotnetObject unset.
      /// </summary>
      public CPMSJobScheduler()
      {
         try
         {
            System.Type  PureType  = null;

             PureType = Brokering.AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Base.Job.Scheduler.JobScheduler");
 
            if (ComUtils.callContextIsExternalCOMActivation() == true)
            {
               this.PureDotnetObject = Activator.CreateInstance(PureType);
            }
         }
         catch (System.Exception e)
         {
             // Any failure in the type lookup or instantiation is passed to LogUnexpectedError,
             // and the exception it returns is thrown to the activator.
             throw ComUtils.LogUnexpectedError(e, true);
         }
      }
      #region Registration
      /// <summary>
      /// Called during COM registration. The first argument true selects registration, and the
      /// class id string matches the class's Guid attribute.
      /// </summary>
      [ComRegisterFunction]
      public static void COMRegisterFunction(Type type)
      {
         CustomRegistration.ComRegisterFunction(true, "{3FFB4833-B9AE-11D2-98AE-0060080C2762}", "{6A8EE921-643B-11d3-8C9F-00C04F9DE824}", "JobHandling application");
      }
      
      /// <summary>
      /// Unregisters through the same function with false and the same ids, so both must change
      /// together with the Guid attribute.
      /// </summary>
      [ComUnregisterFunction]
      public static void COMUnregisterFunction(Type type)
      {
         CustomRegistration.ComRegisterFunction(false, "{3FFB4833-B9AE-11D2-98AE-0060080C2762}", "{6A8EE921-643B-11d3-8C9F-00C04F9DE824}", "JobHandling application");
      }
      #endregion Registration

    }
}//end namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.Job.Scheduler
