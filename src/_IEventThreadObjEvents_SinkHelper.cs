/*
 * Receives COM event calls for the event interface and forwards each one to a .NET delegate. The
 * provider creates one helper per subscription, stores the handler in one delegate field and
 * advises the helper on the connection point. Each event method checks its own delegate and
 * returns without action when it is null. As a result, a helper set up for one event ignores all
 * the others.
 */
namespace ANPOPLib
{
  using System.Runtime.InteropServices;

  /// <summary>
  /// ClassInterfaceType.None stops COM interop from generating a class interface, so callers reach
  /// the helper only through the event interface it implements.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  public sealed class _IEventThreadObjEvents_SinkHelper : _IEventThreadObjEvents
  {
    /// <summary>
    /// These fields are public so the provider can assign and compare the delegates directly. A
    /// null field means this helper does not forward that event.
    /// </summary>
    public _IEventThreadObjEvents_OnServerRespondEventHandler m_OnServerRespondDelegate;
    public _IEventThreadObjEvents_OnSendCommandEventHandler m_OnSendCommandDelegate;
    public _IEventThreadObjEvents_OnErrorEventHandler m_OnErrorDelegate;
    public _IEventThreadObjEvents_OnGetMsgHeaderEventHandler m_OnGetMsgHeaderDelegate;
    public _IEventThreadObjEvents_OnRetrievedEventHandler m_OnRetrievedDelegate;
    public _IEventThreadObjEvents_OnRetrieveEventHandler m_OnRetrieveDelegate;
    public _IEventThreadObjEvents_OnGetTotalOfMailsEventHandler m_OnGetTotalOfMailsDelegate;
    public _IEventThreadObjEvents_OnGetSizeOfMailsEventHandler m_OnGetSizeOfMailsDelegate;
    public _IEventThreadObjEvents_OnGetMsgSizeEventHandler m_OnGetMsgSizeDelegate;
    public _IEventThreadObjEvents_OnGetMsgIDEventHandler m_OnGetMsgIDDelegate;
    public _IEventThreadObjEvents_OnDeletedEventHandler m_OnDeletedDelegate;
    public _IEventThreadObjEvents_OnReceivingEventHandler m_OnReceivingDelegate;
    public _IEventThreadObjEvents_OnClosedEventHandler m_OnClosedDelegate;
    public _IEventThreadObjEvents_OnConnectedEventHandler m_OnConnectedDelegate;
    /// <summary>
    /// Filled in by Advise and passed back to Unadvise when the subscription is removed. It stays 0
    /// until the helper is advised.
    /// </summary>
    public int m_dwCookie;

    /// <summary>
    /// The string is passed by reference, so any value the handler assigns to response flows back
    /// to the COM caller.
    /// </summary>
    public void OnServerRespond(ref string response)
    {
      if (m_OnServerRespondDelegate != null)
      {
        m_OnServerRespondDelegate(ref response);
        return;
      }
    }

    /// <summary>
    /// Like OnServerRespond, changes the handler makes to command are returned through the ref
    /// parameter.
    /// </summary>
    public void OnSendCommand(ref string command)
    {
      if (m_OnSendCommandDelegate != null)
      {
        m_OnSendCommandDelegate(ref command);
        return;
      }
    }

    /// <summary>
    /// Arguments reach the handler unchanged and in the same order.
    /// </summary>
    public void OnError(int errorCode, string errorText)
    {
      if (m_OnErrorDelegate != null)
      {
        m_OnErrorDelegate(errorCode, errorText);
        return;
      }
    }

    public void OnGetMsgHeader(string header, int msgIndex)
    {
      if (m_OnGetMsgHeaderDelegate != null)
      {
        m_OnGetMsgHeaderDelegate(header, msgIndex);
        return;
      }
    }

    public void OnRetrieved(string message, int msgIndex)
    {
      if (m_OnRetrievedDelegate != null)
      {
        m_OnRetrievedDelegate(message, msgIndex);
        return;
      }
    }

    public void OnRetrieve(int msgIndex)
    {
      if (m_OnRetrieveDelegate != null)
      {
        m_OnRetrieveDelegate(msgIndex);
        return;
      }
    }

    public void OnGetTotalOfMails(int total)
    {
      if (m_OnGetTotalOfMailsDelegate != null)
      {
        m_OnGetTotalOfMailsDelegate(total);
        return;
      }
    }

    public void OnGetSizeOfMails(int size)
    {
      if (m_OnGetSizeOfMailsDelegate != null)
      {
        m_OnGetSizeOfMailsDelegate(size);
        return;
      }
    }

    public void OnGetMsgSize(int size, int msgIndex)
    {
      if (m_OnGetMsgSizeDelegate != null)
      {
        m_OnGetMsgSizeDelegate(size, msgIndex);
        return;
      }
    }

    public void OnGetMsgID(string msgID, int msgIndex)
    {
      if (m_OnGetMsgIDDelegate != null)
      {
        m_OnGetMsgIDDelegate(msgID, msgIndex);
        return;
      }
    }

    public void OnDeleted(int msgIndex)
    {
      if (m_OnDeletedDelegate != null)
      {
        m_OnDeletedDelegate(msgIndex);
        return;
      }
    }

    public void OnReceiving(int bytes, int count)
    {
      if (m_OnReceivingDelegate != null)
      {
        m_OnReceivingDelegate(bytes, count);
        return;
      }
    }

    /// <summary>
    /// Events without arguments simply invoke the delegate when one is set.
    /// </summary>
    public void OnClosed()
    {
      if (m_OnClosedDelegate != null)
      {
        m_OnClosedDelegate();
        return;
      }
    }

    public void OnConnected()
    {
      if (m_OnConnectedDelegate != null)
      {
        m_OnConnectedDelegate();
        return;
      }
    }

    /// <summary>
    /// Being internal, the constructor lets only code in this assembly create helpers. Every field
    /// starts null or 0, the same values as the runtime defaults.
    /// </summary>
    internal _IEventThreadObjEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_OnServerRespondDelegate = null;
      m_OnSendCommandDelegate = null;
      m_OnErrorDelegate = null;
      m_OnGetMsgHeaderDelegate = null;
      m_OnRetrievedDelegate = null;
      m_OnRetrieveDelegate = null;
      m_OnGetTotalOfMailsDelegate = null;
      m_OnGetSizeOfMailsDelegate = null;
      m_OnGetMsgSizeDelegate = null;
      m_OnGetMsgIDDelegate = null;
      m_OnDeletedDelegate = null;
      m_OnReceivingDelegate = null;
      m_OnClosedDelegate = null;
      m_OnConnectedDelegate = null;
    }
  }
}
