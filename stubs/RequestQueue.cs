// Stand-in for the native request queue, a server that passes POP3 requests between machines: here
// one table of listening ports, shared by every queue object in the process, carries each request
// object from the sender to the listener on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using ANPOPLib;

namespace ANPOPLib.Stubs
{
	public class RequestQueue : Pop3Queue
	{
		class Listener
		{
			public int MaxConnections;
			public readonly Queue<pop3Request> Waiting = new Queue<pop3Request>();
		}

		static readonly Dictionary<int, Listener> listeners = new Dictionary<int, Listener>();

		Listener listening;
		int listeningPort;
		string lastError = "";

		int Fail(string why)
		{
			lastError = why;
			return -1;
		}

		static bool IsThisMachine(string server) =>
			new[] { "localhost", "127.0.0.1", Dns.GetHostName() }.Contains(server, StringComparer.OrdinalIgnoreCase);

		public int Listen(int Port, int MaxConnections)
		{
			lock (listeners) {
				if (listeners.ContainsKey(Port))
					return Fail("port " + Port + " is in use");
				StopListen();
				listeners[Port] = listening = new Listener { MaxConnections = MaxConnections };
				listeningPort = Port;
				return 0;
			}
		}

		public int SendRequest(string Server, int Port, pop3Request pop3Request)
		{
			lock (listeners) {
				if (!IsThisMachine(Server))
					return Fail(Server + " is not this machine");
				if (!listeners.TryGetValue(Port, out Listener listener))
					return Fail("nothing listens on port " + Port);
				if (listener.Waiting.Count >= listener.MaxConnections)
					return Fail("port " + Port + " has " + listener.MaxConnections + " connections already");
				listener.Waiting.Enqueue(pop3Request);
				Monitor.PulseAll(listeners);
				return 0;
			}
		}

		public pop3Request Receive(int Timeout)
		{
			DateTime deadline = DateTime.UtcNow.AddSeconds(Timeout);
			lock (listeners) {
				while (true) {
					if (listening == null) {
						Fail("this queue does not listen");
						return null;
					}
					if (listening.Waiting.Count > 0)
						return listening.Waiting.Dequeue();
					TimeSpan left = deadline - DateTime.UtcNow;
					if (left <= TimeSpan.Zero)
						return null;
					Monitor.Wait(listeners, left);
				}
			}
		}

		public string GetLastError() => lastError;

		public int GetCurrentConnections()
		{
			lock (listeners)
				return listening?.Waiting.Count ?? 0;
		}

		public void StopListen()
		{
			lock (listeners) {
				if (listening == null)
					return;
				listeners.Remove(listeningPort);
				listening.Waiting.Clear();
				listening = null;
				Monitor.PulseAll(listeners);
			}
		}
	}
}
