// Stand-in for the COM class registration that installing the native component gives on Windows:
// it tells Mono's ExtensibleClassFactory to create each class over a managed stand-in, so that
// new POPMSG() is a real runtime-callable wrapper whose calls reach that stand-in.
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
			lock (table)
				table[typeof(POPMSGClass)] = (ObjectCreationDelegate)(outer => Marshal.GetIUnknownForObject(new Message()));
		}
	}
}
