/*
 * Exposes a COM configuration repository object through the public attribute, value and object
 * factories, the repository interface and the data-dictionary getter. Each explicit interface
 * member casts the wrapped COM object held by the base class to the matching IPMS interface and
 * calls it with an interface GUID from ComUtils. Calls that return a raw interface pointer turn it
 * into a .NET wrapper through PureDotnetWrapperFactory and then release the pointer. Every member
 * follows the same shape: optional entry and exit logging, any exception converted by
 * ComUtils.ParseException, logged at exit and rethrown only after the finally block. The
 * constructor reads the COM class id from the registry and hands it to the base class, and it
 * throws if that read fails.
 */
using System;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Log;
using Zentevik.EvvaVex.Public.Interfaces.Job;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.Services;
using Zentevik.EvvaVex.Public.Interfaces.Services.ComponentControl;
using Zentevik.EvvaVex.Public.Interfaces.Services.FSF;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.DotNetWrapper.DataRepository
{
  /// <summary>
  /// Kept hidden from COM even though it wraps a COM object, so only .NET callers use this class.
  /// </summary>
  [ComVisible(false)]
  public sealed class PureDotnetConfigurationRepository : PureDotnetBaseWrapper, IDataAttributeFactory, IDataAttributeValueFactory, IDataObjectFactory, IDataRepository, IGetDataDictionary
  {
    /// <summary>
    /// The "as" cast yields null when the wrapped object lacks this interface, so the call below
    /// would then fail with a NullReferenceException, which the catch block passes through
    /// ParseException like any other error.
    /// </summary>
    private IPMSDataAttributeFactory IPMSDataAttributeFactoryRef => comExternObject as IPMSDataAttributeFactory;
    IDataAttribute IDataAttributeFactory.CreateDataAttribute(uint tag, int dorlelioRepresentation, int dicomRepresentation, string objectType)
    {
      IDataAttribute retObject = null;
      IntPtr tempInterface = IntPtr.Zero;
      Exception toBeRethrown = null;//needed for logging
      
      // The flag is read once into a local so that the entry log and the exit log in the finally
      // block use the same decision.
      bool performEntryExitLogging = ComUtils.EntryExitLogging("IDataAttributeFactory");
      try
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeFactory.CreateDataAttribute");
        }
        // The uint tag is cast to int. In the default unchecked context the bits are kept, so tag
        // 0x80000000 arrives as -2147483648. The GUID passed by ref selects which interface the
        // COM side returns in tempInterface.
        IPMSDataAttributeFactoryRef.createDataAttribute((int)tag, dorlelioRepresentation, dicomRepresentation, objectType, ref ComUtils.IPMSDataAttributeGuid, out tempInterface);
        // The string tells the wrapper factory which COM class the pointer belongs to. The "as"
        // cast returns null rather than throwing if the wrapper does not implement IDataAttribute.
        retObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tempInterface, "CPMSDataAttribute") as IDataAttribute;
      }
      catch (System.Exception e)
      {
        // The exception is stored rather than thrown here so that the finally block can log it at
        // exit before it leaves the method.
        toBeRethrown = ComUtils.ParseException(e);
      }
      finally
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeFactory.CreateDataAttribute", toBeRethrown);
        }
        // The raw pointer from the out parameter is released on every path once the wrapper has
        // been built. The returned wrapper object itself is not released here.
        ComUtils.Release(tempInterface);
      }
      // Rethrowing after the finally block means the caller only sees the exception once exit
      // logging and the release are done.
      if (toBeRethrown != null)
      {
        throw toBeRethrown;
      }
      return retObject;
    }
    private IPMSDataAttributeValueFactory IPMSDataAttributeValueFactoryRef => comExternObject as IPMSDataAttributeValueFactory;
    IDataAttributeValue IDataAttributeValueFactory.CreateDataAttributeValue(int dorlelioRepresentation, uint tag, string objectType)
    {
      IDataAttributeValue retObject = null;
      IntPtr tempInterface = IntPtr.Zero;
      Exception toBeRethrown = null;//needed for logging
      
      bool performEntryExitLogging = ComUtils.EntryExitLogging("IDataAttributeValueFactory");
      try
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue");
        }
        // The argument order differs from CreateDataAttribute: here the representation comes first
        // and the tag second, with the same uint-to-int cast.
        IPMSDataAttributeValueFactoryRef.createDataAttributeValue(dorlelioRepresentation, (int)tag, objectType, ref ComUtils.IPMSDataAttributeValueGuid, out tempInterface);
        // "unknown" is passed as the class hint because, unlike the attribute and connection
        // paths, no concrete COM class name is given for a value.
        retObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tempInterface, "unknown") as IDataAttributeValue;
      }
      catch (System.Exception e)
      {
        toBeRethrown = ComUtils.ParseException(e);
      }
      finally
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeValueFactory.CreateDataAttributeValue", toBeRethrown);
        }
        ComUtils.Release(tempInterface);
      }
      if (toBeRethrown != null)
      {
        throw toBeRethrown;
      }
      return retObject;
    }
    private IPMSDataObjectFactory IPMSDataObjectFactoryRef => comExternObject as IPMSDataObjectFactory;
    IDataObject IDataObjectFactory.CreateDataObject(string type)
    {
      IDataObject retObject = null;
      IntPtr tempInterface = IntPtr.Zero;
      Exception toBeRethrown = null;//needed for logging
      
      bool performEntryExitLogging = ComUtils.EntryExitLogging("IDataObjectFactory");
      try
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataObjectFactory.CreateDataObject");
        }
        // The type string goes to the COM factory unchanged. The wrapper below is typed through
        // the IPMSDataObjectGuid interface requested here.
        IPMSDataObjectFactoryRef.createDataObject(type, ref ComUtils.IPMSDataObjectGuid, out tempInterface);
        retObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tempInterface, "unknown") as IDataObject;
      }
      catch (System.Exception e)
      {
        toBeRethrown = ComUtils.ParseException(e);
      }
      finally
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataObjectFactory.CreateDataObject", toBeRethrown);
        }
        ComUtils.Release(tempInterface);
      }
      if (toBeRethrown != null)
      {
        throw toBeRethrown;
      }
      return retObject;
    }
    private IPMSDataRepository IPMSDataRepositoryRef => comExternObject as IPMSDataRepository;
    IDataRepositoryConnection IDataRepository.ConnectToRepository()
    {
      IDataRepositoryConnection retObject = null;
      IntPtr tempInterface = IntPtr.Zero;
      Exception toBeRethrown = null;//needed for logging
      
      bool performEntryExitLogging = ComUtils.EntryExitLogging("IDataRepository");
      try
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataRepository.ConnectToRepository");
        }
        // No arguments besides the requested interface GUID. Each call asks the COM side for a
        // connection and wraps whatever pointer it returns.
        IPMSDataRepositoryRef.connectToRepository(ref ComUtils.IPMSDataRepositoryConnectionGuid, out tempInterface);
        retObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tempInterface, "CPMSDataRepositoryConnection") as IDataRepositoryConnection;
      }
      catch (System.Exception e)
      {
        toBeRethrown = ComUtils.ParseException(e);
      }
      finally
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataRepository.ConnectToRepository", toBeRethrown);
        }
        ComUtils.Release(tempInterface);
      }
      if (toBeRethrown != null)
      {
        throw toBeRethrown;
      }
      return retObject;
    }
    /// <summary>
    /// No wrapper is returned here. The direction is reversed: a .NET data object goes in,
    /// converted to a COM pointer.
    /// </summary>
    void IDataRepository.Init(IDataObject initializationData)
    {
      IntPtr tempInterface = IntPtr.Zero;
      Exception toBeRethrown = null;//needed for logging
      
      bool performEntryExitLogging = ComUtils.EntryExitLogging("IDataRepository");
      try
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataRepository.Init");
        }
        // Gets a COM pointer for the IPMSDataObjectGuid interface from the .NET data object,
        // writing it into tempInterface. It is passed to init with the same GUID, so both sides
        // agree on the interface.
        ComUtils.returnPureAsRequestedCOMInterface(initializationData, ComUtils.IPMSDataObjectGuid, ref tempInterface);
        IPMSDataRepositoryRef.init(ref ComUtils.IPMSDataObjectGuid, tempInterface);
      }
      catch (System.Exception e)
      {
        toBeRethrown = ComUtils.ParseException(e);
      }
      finally
      {
        if (performEntryExitLogging)
        {
          ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataRepository.Init", toBeRethrown);
        }
        // Releases the pointer obtained for initializationData after init has used it, including
        // when init failed.
        ComUtils.Release(tempInterface);
      }
      if (toBeRethrown != null)
      {
        throw toBeRethrown;
      }
    }
    private IPMSGetDataDictionary IPMSGetDataDictionaryRef => comExternObject as IPMSGetDataDictionary;
    /// <summary>
    /// No interface pointer is involved, so this getter and the two that follow have no release
    /// step.
    /// </summary>
    string IGetDataDictionary.DataDictionaryIdVersion
    {
      get
      {
        string version = "";
        Exception toBeRethrown = null;//needed for logging
        
        bool performEntryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
        try
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion");
          }
          // getDataDictionaryId returns version, issuer and modality together. This property keeps
          // only the first and discards the others, so reading all three properties makes three
          // separate COM calls.
          IPMSGetDataDictionaryRef.getDataDictionaryId(out version, out _, out _);
        }
        catch (System.Exception e)
        {
          toBeRethrown = ComUtils.ParseException(e);
        }
        finally
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion", toBeRethrown);
          }
        }
        if (toBeRethrown != null)
        {
          throw toBeRethrown;
        }
        return version;
      }
    }
    string IGetDataDictionary.DataDictionaryIdIssuer
    {
      get
      {
        Exception toBeRethrown = null; //needed for logging
        string issuer = "";

        bool performEntryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
        try
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer");
          }
          // Same COM call as the version getter, keeping only the second out value.
          IPMSGetDataDictionaryRef.getDataDictionaryId(out _, out issuer, out _);
        }
        catch (System.Exception e)
        {
          toBeRethrown = ComUtils.ParseException(e);
        }
        finally
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer", toBeRethrown);
          }
        }
        if (toBeRethrown != null)
        {
          throw toBeRethrown;
        }
        return issuer;
      }
    }
    string IGetDataDictionary.DataDictionaryIdModality
    {
      get
      {
        Exception toBeRethrown = null; //needed for logging
        string modality = "";
        
        bool performEntryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
        try
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdModality");
          }
          // Same COM call again, keeping only the third out value.
          IPMSGetDataDictionaryRef.getDataDictionaryId(out _, out _, out modality);

        }
        catch (System.Exception e)
        {
          toBeRethrown = ComUtils.ParseException(e);
        }
        finally
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdModality", toBeRethrown);
          }
        }
        if (toBeRethrown != null)
        {
          throw toBeRethrown;
        }

        return modality;
      }
    }
    /// <summary>
    /// The fully qualified type name keeps this IDataDictionary apart from any same-named type in
    /// the private InformationModels namespace, which is also imported.
    /// </summary>
    Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary IGetDataDictionary.Dictionary
    {
      get
      {
        Exception toBeRethrown = null; //needed for logging
        Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary retObject = null;
        IntPtr tempInterface = IntPtr.Zero;


        bool performEntryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
        try
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.Dictionary");
          }
          // Returns the dictionary as a new raw pointer for the requested GUID. It is wrapped next
          // and released in the finally block like the factory results.
          IPMSGetDataDictionaryRef.getDictionary(ref ComUtils.IPMSDataDictionaryGuid, out tempInterface);
          retObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(tempInterface, "CPMSDataDictionary") as Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataDictionary;
        }
        catch (System.Exception e)
        {
          toBeRethrown = ComUtils.ParseException(e);
        }
        finally
        {
          if (performEntryExitLogging)
          {
            ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.Dictionary", toBeRethrown);
          }
          ComUtils.Release(tempInterface);
        }
        if (toBeRethrown != null)
        {
          throw toBeRethrown;
        }
        return retObject;
      }
    }
    //
    // constructor gets clsid from registry
    //
    public PureDotnetConfigurationRepository() : base()
    {
      // Any failure in this block is reported as a missing registry entry. That includes an absent
      // key, since OpenSubKey then returns null and the next call throws, as well as an error from
      // SetDecoratedClassIdentifier.
      try
      {
        // open main registry
        Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
        // open "SOFTWARE" subtree
        Microsoft.Win32.RegistryKey software = localMachine.OpenSubKey("SOFTWARE", false);
        // open "DORLELIO" subtree
        Microsoft.Win32.RegistryKey dorlelio = software.OpenSubKey("DORLELIO", false);
        // open "MIP" subtree
        Microsoft.Win32.RegistryKey mip = dorlelio.OpenSubKey("MIP", false);
        // open "ConfigRepository" subtree
        Microsoft.Win32.RegistryKey configRepository = mip.OpenSubKey("ConfigRepository", false);
        // get CLSID value
        string clsid = (string)configRepository.GetValue("CLSID");
        // use CLSID for the decorated COM class
        SetDecoratedClassIdentifier(clsid);
        // close
        configRepository.Close();
        // Keys are closed from the innermost outward, after the CLSID has been read and passed on.
        mip.Close();
        dorlelio.Close();
        software.Close();
      }
      catch (Exception e)
      {
        // The original exception is logged here and also kept as the inner exception of the one
        // thrown next, so construction fails and no instance exists without a class id.
        Zentevik.EvvaVex.Private.Base.Utilities.Logging.Log.LogInfo(Zentevik.EvvaVex.Private.Base.Utilities.Logging.LogEvent.Com, "Error accessing registry", e);
        throw new Exception("No CLSID registry entry for ConfigRepository", e);
      }
    }
  }

}
