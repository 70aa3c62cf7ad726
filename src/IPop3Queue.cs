/*
 * Declares the managed binding for a COM queue object whose members, by their signatures, send a
 * request object to a server and port, listen on a port with a connection cap, return a received
 * request within a timeout, and report the last error and the current connection count. As with
 * the message interface, calls forward through vtable slots in declaration order.
 */
namespace ANPOPLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(4160)]
    [Guid("BE44A1EC-8EBC-47A3-8221-9B03839F2FB3")]
    [ComImport]
    public interface IPop3Queue
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int SendRequest([MarshalAs(UnmanagedType.BStr), In] string Server, [In] int Port, [MarshalAs(UnmanagedType.Interface), In] pop3Request pop3Request);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int Listen([In] int Port, [In] int MaxConnections);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        pop3Request Receive([In] int Timeout);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        string GetLastError();
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetCurrentConnections();
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StopListen();
    }
}
