/*
 * Declares managed bindings to a native COM mail library. It has a creatable message class that
 * imports, reads, edits and exports one message and its attachments, a creatable queue class that
 * sends and receives request objects over a port, and an event source interface with its
 * delegates. Each method on the two classes is an extern stub: the runtime forwards the call to
 * the COM object made from the class Guid and marshals strings as BSTRs. Events go the other way,
 * from the native object through IDispatch to the event provider and on to the delegates at the
 * end.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ANPOPLib
{
	/// <summary>
	/// ComImport with this Guid means that constructing the class asks COM for the object
	/// registered under that CLSID instead of running managed code. ClassInterfaceType.None
	/// generates no class interface, so callers reach the object only through the interfaces it
	/// implements. Each DispId must equal the number in the native type library, because IDispatch
	/// callers find members by that number and not by name.
	/// </summary>
	[ComImport, Guid("D0726D64-3EF4-11D5-84CC-959D463AB623"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class POPMSGClass : IPOPMSG, POPMSG
	{
		/// <summary>
		/// The path goes in as a BSTR that the marshaller allocates before the call and frees after
		/// it. Because PreserveSig is not set, a failing HRESULT is raised as a COMException, and
		/// the int is the method's own return value, not the HRESULT.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int ImportFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		/// <summary>
		/// Mirrors ImportFile: one in BSTR path and an int result. A native failure is raised as an
		/// exception instead of being returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern int ExportFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		/// <summary>
		/// The returned BSTR is copied into a managed string and freed by the marshaller, so the
		/// caller holds no native memory. A null BSTR comes back as null, not as an empty string.
		/// </summary>
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetSubject();

		/// <summary>
		/// Declares GetDate with the same BSTR-to-string return as GetSubject. It passes the date
		/// text through without parsing it; GMTToLocalDate is the member that takes such text as
		/// input.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetDate();

		/// <summary>
		/// This getter and the From getters below differ only in DispId and name. Each one converts
		/// its string result and frees the BSTR in the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(6)]
		public virtual extern string GetReplyTo();

		/// <summary>
		/// The count gives the range for the nCount and nIndex arguments of the per-attachment
		/// methods below. This declaration does not fix whether those indexes start at zero or at
		/// one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(7)]
		public virtual extern int GetAttachmentCount();

		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetFrom();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(9)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetFromAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(10)]
		public virtual extern string GetBodyText();

		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetAltBody();

		/// <summary>
		/// Returns a plain int code. The meaning of each value is defined by the native library,
		/// not here.
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int GetBodyFormat();

		/// <summary>
		/// Takes a BSTR path and a 32-bit index. Only its parameter name sPath separates it from
		/// SaveAttachmentAs, which takes sFile.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int SaveAttachment([In, MarshalAs(UnmanagedType.BStr)] string sPath, [In] int nCount);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int SaveAttachmentAs([In, MarshalAs(UnmanagedType.BStr)] string sFile, [In] int nCount);

		/// <summary>
		/// Takes the same index argument as SaveAttachment. The result comes back as a managed
		/// string, or as null if the native side returns a null BSTR.
		/// </summary>
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetAttachmentName([In] int nCount);

		/// <summary>
		/// Gives the recipient count. It sets the index range for GetRecipientName and
		/// GetRecipientAddr, and GetCCCount does the same for the CC pair.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(16)]
		public virtual extern int GetRecipientCount();

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int GetCCCount();

		[DispId(18)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetRecipientName([In] int nCount);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(19)]
		public virtual extern string GetRecipientAddr([In] int nCount);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(20)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetCCName([In] int nCount);

		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetCCAddr([In] int nCount);

		/// <summary>
		/// UnmanagedType.Struct on an object return means the native side hands back a VARIANT. The
		/// runtime turns it into whatever managed type matches its content, so callers must check
		/// the result's runtime type before using it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(22)]
		public virtual extern object GetAttachmentChunk([In] int nCount);

		/// <summary>
		/// The header key goes in as a BSTR and the value comes back as a string. Matching the key
		/// is done on the native side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetHeaderItem([In, MarshalAs(UnmanagedType.BStr)] string sItem);

		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int GetAttachmentSize([In] int nCount);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(25)]
		public virtual extern int GetMessageSize();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(26)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetHeader();

		/// <summary>
		/// Same VARIANT-to-object conversion as GetAttachmentChunk, but it takes no index.
		/// </summary>
		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetMsgChunk();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(29)]
		public virtual extern string GetContentID([In] int nCount);

		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetContentType([In] int nCount);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(31)]
		public virtual extern int SaveAllAttachments([In, MarshalAs(UnmanagedType.BStr)] string sPath);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(32)]
		public virtual extern int DeleteFile([In, MarshalAs(UnmanagedType.BStr)] string sFile);

		/// <summary>
		/// A string-in, string-out call that uses none of the class's other members in its
		/// signature.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(33)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string HtmlToText([In, MarshalAs(UnmanagedType.BStr)] string Html);

		/// <summary>
		/// Has the same shape as ImportFile: a BSTR file name in and an int result out.
		/// </summary>
		[DispId(34)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int LoadHeader([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(35)]
		public virtual extern int GetBodySize();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(36)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetAttachmentString([In] int nIndex);

		/// <summary>
		/// The three credentials each cross as separate in BSTRs that the marshaller frees after
		/// the call. The int result is the native method's value.
		/// </summary>
		[DispId(37)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int ImpersonateUser([In, MarshalAs(UnmanagedType.BStr)] string User, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Domain);

		/// <summary>
		/// With a void return, only a failing HRESULT, raised as an exception, reports a problem.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(38)]
		public virtual extern void RevertToSelf();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(39)]
		public virtual extern int CreateFolder([In, MarshalAs(UnmanagedType.BStr)] string FolderName);

		[DispId(40)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetBodyCharset();

		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int RemoveAttachment([In] int nIndex);

		/// <summary>
		/// Both key and value are in-only BSTRs. Like RemoveHeader, it returns nothing, so an error
		/// shows up only as an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(42)]
		public virtual extern void AddHeader([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, [In, MarshalAs(UnmanagedType.BStr)] string bstrValue);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(43)]
		public virtual extern void RemoveHeader([In, MarshalAs(UnmanagedType.BStr)] string bstrKey);

		/// <summary>
		/// IsSigned and IsEncrypted return an int, not a bool, so callers compare it to whatever
		/// values the native side defines.
		/// </summary>
		[DispId(44)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int IsSigned();

		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int IsEncrypted();

		/// <summary>
		/// Returns another message object as an interface pointer. The runtime wraps it in a
		/// callable wrapper typed as POPMSG, so the result has the same members as this class, and
		/// a null pointer becomes null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(46)]
		public virtual extern POPMSG Decrypt();

		/// <summary>
		/// The IDispatch return arrives as a late-bound object. Callers must reach its members
		/// through dynamic or reflection, since no interface type is declared for it.
		/// </summary>
		[DispId(47)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object VerifySignature([In] int VerifyFlag, [In] int AutoDecode);

		/// <summary>
		/// This is the only bool return here. Under default COM marshalling it crosses as a
		/// VARIANT_BOOL, not as a four-byte BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(48)]
		public virtual extern bool AttachmentHasName([In] int Index);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(49)]
		public virtual extern string GetAttachmentRaw([In] int nIndex);

		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetAttachmentCT([In] int nIndex);

		/// <summary>
		/// Unlike GetHeaderItem, it takes an attachment index as well as the key, both as in
		/// arguments.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(52)]
		public virtual extern string GetATTHeader([In] int Index, [In, MarshalAs(UnmanagedType.BStr)] string Key);

		/// <summary>
		/// Takes date text as a BSTR and returns a VARIANT. If that variant holds a DATE, it
		/// arrives as a DateTime, so callers should check the type before casting.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GMTToLocalDate([In, MarshalAs(UnmanagedType.BStr)] string GMTDate);
	}

	/// <summary>
	/// Uses the same ComImport pattern as the message class, with its own CLSID. Here the DispIds
	/// run from 1 to 6.
	/// </summary>
	[ComImport, Guid("EC20359F-6CCD-4978-BF38-C653F367A86A"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class Pop3QueueClass : IPop3Queue, Pop3Queue
	{
		/// <summary>
		/// The request crosses as a COM interface pointer. A native request passes through its
		/// runtime wrapper, and a managed implementation would be exposed through a COM callable
		/// wrapper.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int SendRequest([In, MarshalAs(UnmanagedType.BStr)] string Server, [In] int Port, [In, MarshalAs(UnmanagedType.Interface)] pop3Request pop3Request);

		/// <summary>
		/// Both the port and the connection limit are plain 32-bit ints. Their checking happens on
		/// the native side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(2)]
		public virtual extern int Listen([In] int Port, [In] int MaxConnections);

		/// <summary>
		/// Takes a timeout as an int and returns a request interface. If the native side hands back
		/// a null pointer, the result is null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(3)]
		public virtual extern pop3Request Receive([In] int Timeout);

		/// <summary>
		/// The only text error channel in the queue class. The other queue methods return ints or
		/// nothing.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern string GetLastError();

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int GetCurrentConnections();

		/// <summary>
		/// Void, like RevertToSelf: a failure here comes back only as an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(6)]
		public virtual extern void StopListen();
	}

	/// <summary>
	/// An outgoing interface implemented by the event sink, not by the library.
	/// InterfaceIsIDispatch makes the native object fire each event through IDispatch::Invoke with
	/// the DispId, so these numbers, not the order of the methods, must match the type library.
	/// </summary>
	[ComImport, Guid("87A4416B-E4AA-489E-A2A8-2697CAD67539"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IEventThreadObjEvents
	{
		[DispId(1)]
		void OnConnected();

		[DispId(2)]
		void OnClosed();

		/// <summary>
		/// Both arguments are in-only ints. Their meaning comes from the native side that fires the
		/// event.
		/// </summary>
		[DispId(3)]
		void OnReceiving([In] int lBytes, [In] int lCount);

		[DispId(4)]
		void OnDeleted([In] int lMsg);

		[DispId(5)]
		void OnGetMsgID([In, MarshalAs(UnmanagedType.BStr)] string sMsgID, [In] int lMsg);

		[DispId(6)]
		void OnGetMsgSize([In] int lSize, [In] int lMsg);

		[DispId(7)]
		void OnGetSizeOfMails([In] int lSize);

		[DispId(8)]
		void OnGetTotalOfMails([In] int lCount);

		[DispId(9)]
		void OnRetrieve([In] int lCount);

		/// <summary>
		/// The data arrives as a BSTR that becomes a managed string for the handler. The BSTR stays
		/// owned by the caller.
		/// </summary>
		[DispId(10)]
		void OnRetrieved([In, MarshalAs(UnmanagedType.BStr)] string sData, [In] int lCount);

		[DispId(11)]
		void OnGetMsgHeader([In, MarshalAs(UnmanagedType.BStr)] string sData, [In] int lMsg);

		/// <summary>
		/// The error code and its text arrive together in one call.
		/// </summary>
		[DispId(12)]
		void OnError([In] int lError, [In, MarshalAs(UnmanagedType.BStr)] string ErrDescription);

		/// <summary>
		/// This in/out BSTR is the only kind of parameter here that a sink can change. If the
		/// handler assigns a new string, it is marshalled back to the caller that fired the event.
		/// </summary>
		[DispId(13)]
		void OnSendCommand([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Command);

		[DispId(14)]
		void OnServerRespond([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Response);
	}

	/// <summary>
	/// Coclass interface of the message class: it carries IPOPMSG's Guid, and CoClass makes
	/// new POPMSG() create a POPMSGClass.
	/// </summary>
	[ComImport, Guid("D0726D63-3EF4-11D5-84CC-959D463AB623"), CoClass(typeof(POPMSGClass))]
	public interface POPMSG : IPOPMSG
	{
	}

	/// <summary>
	/// Coclass interface of the queue class: new Pop3Queue() creates a Pop3QueueClass.
	/// </summary>
	[ComImport, Guid("BE44A1EC-8EBC-47A3-8221-9B03839F2FB3"), CoClass(typeof(Pop3QueueClass))]
	public interface Pop3Queue : IPop3Queue
	{
	}

	/// <summary>
	/// A request carried by the queue as an interface pointer. No member of it is called here; the
	/// Guid is this library's own, as no native one is known.
	/// </summary>
	[ComImport, Guid("6DC0CF41-BABA-478B-AAF0-1662289CF42A"), TypeLibType(4160)]
	public interface pop3Request
	{
	}

	/// <summary>
	/// Managed face of the event interface: the runtime creates the provider named here on the COM
	/// object, and each event's add and remove reach that provider.
	/// </summary>
	[ComEventInterface(typeof(_IEventThreadObjEvents), typeof(_IEventThreadObjEvents_EventProvider)), ComVisible(false)]
	public interface _IEventThreadObjEvents_Event
	{
		/// <summary>
		/// Each event matches the source-interface method of the same name. Adding the first
		/// handler and removing the last are handled by the provider named on this interface.
		/// </summary>
		event _IEventThreadObjEvents_OnConnectedEventHandler OnConnected;

		event _IEventThreadObjEvents_OnClosedEventHandler OnClosed;

		event _IEventThreadObjEvents_OnReceivingEventHandler OnReceiving;

		event _IEventThreadObjEvents_OnDeletedEventHandler OnDeleted;

		event _IEventThreadObjEvents_OnGetMsgIDEventHandler OnGetMsgID;

		event _IEventThreadObjEvents_OnGetMsgSizeEventHandler OnGetMsgSize;

		event _IEventThreadObjEvents_OnGetSizeOfMailsEventHandler OnGetSizeOfMails;

		event _IEventThreadObjEvents_OnGetTotalOfMailsEventHandler OnGetTotalOfMails;

		event _IEventThreadObjEvents_OnRetrieveEventHandler OnRetrieve;

		event _IEventThreadObjEvents_OnRetrievedEventHandler OnRetrieved;

		event _IEventThreadObjEvents_OnGetMsgHeaderEventHandler OnGetMsgHeader;

		event _IEventThreadObjEvents_OnErrorEventHandler OnError;

		/// <summary>
		/// This event's delegate takes a ref string, so each handler can replace the command text.
		/// </summary>
		event _IEventThreadObjEvents_OnSendCommandEventHandler OnSendCommand;

		event _IEventThreadObjEvents_OnServerRespondEventHandler OnServerRespond;
	}

	/// <summary>
	/// ComVisible(false) keeps these delegates out of COM registration and type-library export.
	/// Each one's parameters mirror the matching source-interface method one to one.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnReceivingEventHandler([In] int lBytes, [In] int lCount);

	/// <summary>
	/// With several handlers attached, the ref parameter is shared along the invocation list, so
	/// each handler sees the text left by the one before it.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnSendCommandEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Command);

	/// <summary>
	/// In/out BSTR like OnSendCommand, so a response the handler rewrites reaches the native side.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnServerRespondEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Response);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnGetSizeOfMailsEventHandler([In] int lSize);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnDeletedEventHandler([In] int lMsg);

	/// <summary>
	/// The error number and description reach the handler unchanged in type: an int and a string.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnErrorEventHandler([In] int lError, [In, MarshalAs(UnmanagedType.BStr)] string ErrDescription);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnClosedEventHandler();

	/// <summary>
	/// Same string-and-count shape as the OnGetMsgHeader and OnGetMsgID delegates, with only the
	/// parameter names differing.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnRetrievedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sData, [In] int lCount);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnRetrieveEventHandler([In] int lCount);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnGetMsgHeaderEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sData, [In] int lMsg);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnGetMsgIDEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sMsgID, [In] int lMsg);

	/// <summary>
	/// Takes no arguments, like OnClosed, so a handler learns only that the event fired.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnConnectedEventHandler();

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnGetMsgSizeEventHandler([In] int lSize, [In] int lMsg);

	[ComVisible(false)]
	public delegate void _IEventThreadObjEvents_OnGetTotalOfMailsEventHandler([In] int lCount);
}
