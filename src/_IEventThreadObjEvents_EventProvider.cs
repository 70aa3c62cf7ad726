/*
 * Connects .NET event subscriptions to a COM connection point. Each add_ method creates a sink
 * helper, advises it on the connection point and records it in a shared list. Each remove_ method
 * finds the helper that holds the given delegate, unadvises it by its cookie and drops it from the
 * list. Init looks up the connection point lazily on the first add. When the last helper in the
 * list is removed, the connection point is released, and the next add looks it up again. Every add
 * and remove locks on the provider instance, which guards the connection point and the helper
 * list.
 */
namespace ANPOPLib
{
  using System;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using System.Collections;

  internal sealed partial class _IEventThreadObjEvents_EventProvider : _IEventThreadObjEvents_Event, IDisposable
  {
    /// <summary>
    /// Set only by the constructor and kept for the object's lifetime, so Init can look up the
    /// connection point again after a teardown.
    /// </summary>
    private UCOMIConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Holds one sink helper per successful add, across all fourteen events rather than one list
    /// per event. It is null before the first add and after the last remove, matching
    /// m_ConnectionPoint.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Null means no helper is advised. Every add method tests this field to decide whether Init
    /// must run first.
    /// </summary>
    private UCOMIConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Looks up the connection point for the event interface and starts an empty helper list. It is
    /// only called from add methods, under their lock, while m_ConnectionPoint is null. If the
    /// lookup throws, the add that called it fails as well.
    /// </summary>
    private void Init()
    {
      // Interface ID of the event interface. It must match the ID the component publishes or the
      // lookup fails.
      Guid guid = typeof(_IEventThreadObjEvents).GUID;
      m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
      // A fresh list is created on every Init. The teardown in a remove method has already set the
      // old one to null.
      m_aEventSinkHelpers = new ArrayList();
    }

    /// <summary>
    /// Subscribes one handler by giving it its own sink helper and its own advise cookie. Adding
    /// the same handler twice therefore yields two helpers, and the handler runs twice for each
    /// event.
    /// </summary>
    public void add_OnServerRespond(_IEventThreadObjEvents_OnServerRespondEventHandler handler)
    {
      // Locking on this serializes every add and remove on this provider. Init, Advise and the
      // list update then happen as one step relative to concurrent subscribers.
      lock(this)
      {
        // The first subscriber triggers Init, and so does the first subscriber after the last one
        // was removed.
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        // Advise runs before the delegate is stored. An event arriving in between reaches a helper
        // whose delegate is still null, and the helper's null check skips it. If Advise throws,
        // the helper is never added to the list.
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnServerRespondDelegate = handler;
        // Only advised helpers enter the list, so each entry carries a cookie that Unadvise can
        // use.
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    /// <summary>
    /// Detaches the first helper whose OnServerRespond delegate equals handler. An unmatched
    /// handler, or a call before any add, changes nothing.
    /// </summary>
    public void remove_OnServerRespond(_IEventThreadObjEvents_OnServerRespondEventHandler handler)
    {
      lock(this)
      {
        // A null list means nothing was added yet, or the last helper was already removed and the
        // connection point released.
        if (m_aEventSinkHelpers == null)
          return;
        // This is the total number of helpers for all events, read before removal. It decides
        // below whether this removal empties the list.
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          // Delegate equality compares target and method, so a new delegate built from the same
          // method and object still matches. Helpers created for other events have null here and
          // are skipped.
          if ((sinkHelper.m_OnServerRespondDelegate != null) && sinkHelper.m_OnServerRespondDelegate.Equals(handler))
          {
            // The loop breaks right after this removal, so the shift of later indices never
            // affects it.
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            // Example: with one OnError and one OnClosed helper, count is 2, so removing either
            // keeps the connection point. Removing the remaining one then sees count 1 and falls
            // through to teardown.
            if (count > 1)
              break;
            // Teardown after the last helper decrements the runtime callable wrapper's reference
            // count for the connection point. Both fields are then nulled, so the next add runs
            // Init again.
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Uses the same lock, lazy Init, Advise and record sequence as add_OnServerRespond. Only the
    /// delegate field set on the helper differs.
    /// </summary>
    public void add_OnSendCommand(_IEventThreadObjEvents_OnSendCommandEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        // The helper raises OnSendCommand only through this field. Its other delegates stay null,
        // so the other events it receives do nothing.
        sinkHelper.m_OnSendCommandDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    /// <summary>
    /// Uses the same matching and teardown as remove_OnServerRespond, keyed on
    /// m_OnSendCommandDelegate.
    /// </summary>
    public void remove_OnSendCommand(_IEventThreadObjEvents_OnSendCommandEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnSendCommandDelegate != null) && sinkHelper.m_OnSendCommandDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            // Unadvise takes the cookie that Advise returned for this same helper, so other
            // subscriptions stay connected.
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Each OnError subscription gets its own advised helper, independent of helpers created for
    /// other events.
    /// </summary>
    public void add_OnError(_IEventThreadObjEvents_OnErrorEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnErrorDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    /// <summary>
    /// A handler added twice needs two remove calls, because each call stops at the first match.
    /// </summary>
    public void remove_OnError(_IEventThreadObjEvents_OnErrorEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnErrorDelegate != null) && sinkHelper.m_OnErrorDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnGetMsgHeader subscription follows the same add pattern, storing the handler in
    /// m_OnGetMsgHeaderDelegate.
    /// </summary>
    public void add_OnGetMsgHeader(_IEventThreadObjEvents_OnGetMsgHeaderEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnGetMsgHeaderDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnGetMsgHeader(_IEventThreadObjEvents_OnGetMsgHeaderEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        // Because count covers every event, removing the last OnGetMsgHeader handler keeps the
        // connection point open while handlers for other events remain.
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnGetMsgHeaderDelegate != null) && sinkHelper.m_OnGetMsgHeaderDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnRetrieved subscription follows the same add pattern, keyed on m_OnRetrievedDelegate.
    /// </summary>
    public void add_OnRetrieved(_IEventThreadObjEvents_OnRetrievedEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnRetrievedDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnRetrieved(_IEventThreadObjEvents_OnRetrievedEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          // Only a helper created by add_OnRetrieved has this delegate set, so helpers for
          // OnRetrieve or any other event never match here.
          if ((sinkHelper.m_OnRetrievedDelegate != null) && sinkHelper.m_OnRetrievedDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnRetrieve subscription follows the same add pattern, keyed on m_OnRetrieveDelegate.
    /// </summary>
    public void add_OnRetrieve(_IEventThreadObjEvents_OnRetrieveEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnRetrieveDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnRetrieve(_IEventThreadObjEvents_OnRetrieveEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnRetrieveDelegate != null) && sinkHelper.m_OnRetrieveDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            // Reached only when this helper was the sole entry. After the break, the lock is
            // released with both fields null.
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnGetTotalOfMails subscription follows the same add pattern.
    /// </summary>
    public void add_OnGetTotalOfMails(_IEventThreadObjEvents_OnGetTotalOfMailsEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnGetTotalOfMailsDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnGetTotalOfMails(_IEventThreadObjEvents_OnGetTotalOfMailsEventHandler handler)
    {
      lock(this)
      {
        // Returning early avoids dereferencing the list and the connection point after a teardown.
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnGetTotalOfMailsDelegate != null) && sinkHelper.m_OnGetTotalOfMailsDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnGetSizeOfMails subscription follows the same add pattern.
    /// </summary>
    public void add_OnGetSizeOfMails(_IEventThreadObjEvents_OnGetSizeOfMailsEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnGetSizeOfMailsDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnGetSizeOfMails(_IEventThreadObjEvents_OnGetSizeOfMailsEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnGetSizeOfMailsDelegate != null) && sinkHelper.m_OnGetSizeOfMailsDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnGetMsgSize subscription follows the same add pattern.
    /// </summary>
    public void add_OnGetMsgSize(_IEventThreadObjEvents_OnGetMsgSizeEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnGetMsgSizeDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnGetMsgSize(_IEventThreadObjEvents_OnGetMsgSizeEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnGetMsgSizeDelegate != null) && sinkHelper.m_OnGetMsgSizeDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnGetMsgID subscription follows the same add pattern.
    /// </summary>
    public void add_OnGetMsgID(_IEventThreadObjEvents_OnGetMsgIDEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnGetMsgIDDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnGetMsgID(_IEventThreadObjEvents_OnGetMsgIDEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnGetMsgIDDelegate != null) && sinkHelper.m_OnGetMsgIDDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnDeleted subscription follows the same add pattern.
    /// </summary>
    public void add_OnDeleted(_IEventThreadObjEvents_OnDeletedEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnDeletedDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnDeleted(_IEventThreadObjEvents_OnDeletedEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnDeletedDelegate != null) && sinkHelper.m_OnDeletedDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnReceiving subscription follows the same add pattern.
    /// </summary>
    public void add_OnReceiving(_IEventThreadObjEvents_OnReceivingEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnReceivingDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnReceiving(_IEventThreadObjEvents_OnReceivingEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnReceivingDelegate != null) && sinkHelper.m_OnReceivingDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnClosed subscription follows the same add pattern.
    /// </summary>
    public void add_OnClosed(_IEventThreadObjEvents_OnClosedEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnClosedDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    public void remove_OnClosed(_IEventThreadObjEvents_OnClosedEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnClosedDelegate != null) && sinkHelper.m_OnClosedDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// The OnConnected subscription follows the same add pattern, keyed on m_OnConnectedDelegate.
    /// </summary>
    public void add_OnConnected(_IEventThreadObjEvents_OnConnectedEventHandler handler)
    {
      lock(this)
      {
        if (m_ConnectionPoint == null)
          Init();
        _IEventThreadObjEvents_SinkHelper sinkHelper = new _IEventThreadObjEvents_SinkHelper();
        m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
        sinkHelper.m_OnConnectedDelegate = handler;
        m_aEventSinkHelpers.Add(sinkHelper);
      }
    }

    /// <summary>
    /// The OnConnected removal follows the same matching and last-helper teardown as the other
    /// remove methods.
    /// </summary>
    public void remove_OnConnected(_IEventThreadObjEvents_OnConnectedEventHandler handler)
    {
      lock(this)
      {
        if (m_aEventSinkHelpers == null)
          return;
        int count = m_aEventSinkHelpers.Count;
        for (int i = 0; i < count; i++)
        {
          _IEventThreadObjEvents_SinkHelper sinkHelper = (_IEventThreadObjEvents_SinkHelper) m_aEventSinkHelpers[i];
          if ((sinkHelper.m_OnConnectedDelegate != null) && sinkHelper.m_OnConnectedDelegate.Equals(handler))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            if (count > 1)
              break;
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Stores the container only, so no COM call happens until the first add. The cast throws
    /// InvalidCastException if cp does not implement the container interface.
    /// </summary>
    public _IEventThreadObjEvents_EventProvider(object cp)
    {
      m_ConnectionPointContainer = ((UCOMIConnectionPointContainer) cp);
    }

    /// <summary>
    /// Runs the non-public Finalize method declared on this type through reflection, then stops the
    /// garbage collector from finalizing this instance again.
    /// </summary>
    public void Dispose()
    {
      GetType().GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Invoke(this, null);
      // Without this call, the runtime could run the finalizer a second time when the object is
      // collected.
      GC.SuppressFinalize(this);
    }
  }
}
