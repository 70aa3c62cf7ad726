/*
 * Declares the managed binding for a COM interface to an unmanaged message object. By their
 * signatures, its members load and save the message through file paths, read header fields, body
 * text and recipient lists, and read, save or remove attachments by index. No method body runs in
 * managed code: each member is a runtime stub that the marshaler forwards to the COM object.
 * Strings cross as BSTRs and loosely typed results cross as VARIANTs.
 */
namespace ANPOPLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The GUID must equal the interface ID in the component's type library, because ComImport
    /// makes the runtime query the COM object for exactly this IID; if they differ, casting the
    /// object to this interface throws InvalidCastException.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("D0726D63-3EF4-11D5-84CC-959D463AB623")]
    [ComImport]
    public interface IPOPMSG
    {
        /// <summary>
        /// Declaration order sets the vtable slots that early-bound calls go through, so reordering
        /// or inserting members misroutes every later call, while DispId values matter only for
        /// late-bound IDispatch calls. Without PreserveSig, a failing HRESULT is thrown as a
        /// COMException, and the int returned here is the method's retval rather than the HRESULT.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int ImportFile([MarshalAs(UnmanagedType.BStr), In] string FileName);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int ExportFile([MarshalAs(UnmanagedType.BStr), In] string FileName);
        /// <summary>
        /// The marshaler copies each returned BSTR into a managed string and frees the unmanaged
        /// buffer, so the caller owns no native memory, and a null BSTR arrives as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubject();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5)]
        string GetDate();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReplyTo();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(7)]
        int GetAttachmentCount();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFrom();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetFromAddress();
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBodyText();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetAltBody();
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetBodyFormat();
        /// <summary>
        /// Index arguments such as nCount cross as plain 32-bit integers with no range check on
        /// this side, so any bounds handling happens inside the COM object; callers should stay
        /// within the count reported by GetAttachmentCount.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int SaveAttachment([MarshalAs(UnmanagedType.BStr), In] string sPath, [In] int nCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(14)]
        int SaveAttachmentAs([MarshalAs(UnmanagedType.BStr), In] string sFile, [In] int nCount);
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetAttachmentName([In] int nCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(16)]
        int GetRecipientCount();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(17)]
        int GetCCCount();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(18)]
        string GetRecipientName([In] int nCount);
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetRecipientAddr([In] int nCount);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetCCName([In] int nCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(21)]
        string GetCCAddr([In] int nCount);
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, which the marshaler converts
        /// to the managed type its contents map to, for example a byte array for a SAFEARRAY of
        /// bytes, so callers must inspect the runtime type before casting.
        /// </summary>
        [DispId(22)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object GetAttachmentChunk([In] int nCount);
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetHeaderItem([MarshalAs(UnmanagedType.BStr), In] string sItem);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(24)]
        int GetAttachmentSize([In] int nCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(25)]
        int GetMessageSize();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(26)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHeader();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(28)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMsgChunk();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetContentID([In] int nCount);
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentType([In] int nCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(31)]
        int SaveAllAttachments([MarshalAs(UnmanagedType.BStr), In] string sPath);
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int DeleteFile([MarshalAs(UnmanagedType.BStr), In] string sFile);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(33)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string HtmlToText([MarshalAs(UnmanagedType.BStr), In] string Html);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(34)]
        int LoadHeader([MarshalAs(UnmanagedType.BStr), In] string FileName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(35)]
        int GetBodySize();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(36)]
        string GetAttachmentString([In] int nIndex);
        /// <summary>
        /// The marshaler passes each of the three strings to the COM object as its own BSTR
        /// allocated for the call, so the password exists both as a managed string and as a
        /// short-lived unmanaged copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(37)]
        int ImpersonateUser([MarshalAs(UnmanagedType.BStr), In] string User, [MarshalAs(UnmanagedType.BStr), In] string Password, [MarshalAs(UnmanagedType.BStr), In] string Domain);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(38)]
        void RevertToSelf();
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int CreateFolder([MarshalAs(UnmanagedType.BStr), In] string FolderName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(40)]
        string GetBodyCharset();
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int RemoveAttachment([In] int nIndex);
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddHeader([MarshalAs(UnmanagedType.BStr), In] string bstrKey, [MarshalAs(UnmanagedType.BStr), In] string bstrValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(43)]
        void RemoveHeader([MarshalAs(UnmanagedType.BStr), In] string bstrKey);
        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int IsSigned();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(45)]
        int IsEncrypted();
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper typed as POPMSG,
        /// and the underlying COM object stays alive until that wrapper is collected or released
        /// with Marshal.ReleaseComObject.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        POPMSG Decrypt();
        /// <summary>
        /// An IDispatch return gives the caller a late-bound object whose members are reached
        /// through reflection or dynamic, not through a typed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object VerifySignature([In] int VerifyFlag, [In] int AutoDecode);
        /// <summary>
        /// With no MarshalAs, a bool return on a COM interface marshals as VARIANT_BOOL, and the
        /// marshaler maps zero to false and nonzero values to true.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AttachmentHasName([In] int Index);
        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttachmentRaw([In] int nIndex);
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetAttachmentCT([In] int nIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(52)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetATTHeader([In] int Index, [MarshalAs(UnmanagedType.BStr), In] string Key);
        /// <summary>
        /// The date string goes in as a BSTR and the result comes back as a VARIANT, so its managed
        /// type depends on the variant tag; for example, a VT_DATE value becomes a DateTime.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(53)]
        object GMTToLocalDate([MarshalAs(UnmanagedType.BStr), In] string GMTDate);
    }
}
