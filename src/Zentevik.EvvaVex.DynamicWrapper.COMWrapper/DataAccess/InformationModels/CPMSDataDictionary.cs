using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.DynamicWrapper.COMWrapper.DataAccess.InformationModels
{
    /// <summary>
    ///   <para>It realizes the coclass CPMSDataDictionary: a data dictionary handed out to COM clients.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("93BE3ED9-D624-498F-A1C9-7735BE8059EF")]
    public class CPMSDataDictionary : ComBaseWrapper, IPMSDataDictionary
    {
    }
}
