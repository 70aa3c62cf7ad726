// Stand-in for the native component's POP3 object as an event source: it serves the connection
// point of _IEventThreadObjEvents, keeps the sinks advised on it and fires events on them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ANPOPLib;

namespace ANPOPLib.Stubs
{
	public class EventSource : UCOMIConnectionPointContainer, UCOMIConnectionPoint
	{
		readonly Dictionary<int, _IEventThreadObjEvents> sinks = new Dictionary<int, _IEventThreadObjEvents>();
		int lastCookie;

		/// <summary>Calls one event on every advised sink, as the component fires it.</summary>
		public void Fire(Action<_IEventThreadObjEvents> raise)
		{
			foreach (var sink in new List<_IEventThreadObjEvents>(sinks.Values))
				raise(sink);
		}

		public int SinkCount => sinks.Count;

		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum) => throw new NotImplementedException();

		// The point goes out as a COM wrapper, as a native connection point would, so that the
		// provider's Marshal.ReleaseComObject works on it.
		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			if (riid != typeof(_IEventThreadObjEvents).GUID)
				throw new COMException("no connection point for this interface", unchecked((int)0x80040200));
			ppCP = (UCOMIConnectionPoint)Marshal.GetTypedObjectForIUnknown(Marshal.GetIUnknownForObject(this), Type.GetTypeFromCLSID(riid));
		}

		public void GetConnectionInterface(out Guid pIID) => pIID = typeof(_IEventThreadObjEvents).GUID;

		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC) => ppCPC = this;

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++lastCookie;
			sinks.Add(pdwCookie, (_IEventThreadObjEvents)pUnkSink);
		}

		public void Unadvise(int dwCookie)
		{
			if (!sinks.Remove(dwCookie))
				throw new COMException("no sink under this cookie", unchecked((int)0x80040200));
		}

		public void EnumConnections(out UCOMIEnumConnections ppEnum) => throw new NotImplementedException();
	}
}
