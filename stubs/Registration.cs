// Stand-in for the COM class registration that installing the native component gives on Windows:
// it tells Mono's ExtensibleClassFactory to create each class over a managed stand-in, so that
// new POPMSG() and new Pop3Queue() are real runtime-callable wrappers whose calls reach the
// stand-ins.
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using ANPOPLib;

namespace ANPOPLib.Stubs
{
	public static class Registration
	{
		public static void Register()
		{
			var table = (Hashtable)typeof(ExtensibleClassFactory).GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			lock (table) {
				table[typeof(POPMSGClass)] = (ObjectCreationDelegate)(outer => Marshal.GetIUnknownForObject(new Message()));
				table[typeof(Pop3QueueClass)] = (ObjectCreationDelegate)(outer => Marshal.GetIUnknownForObject(new RequestQueue()));
			}
		}
	}
}
