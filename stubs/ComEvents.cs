// Stand-in for the .NET Framework runtime's part in COM events: casting a COM object to its
// managed event interface creates the provider that the interface's ComEventInterface names.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ANPOPLib;

namespace ANPOPLib.Stubs
{
	public static class ComEvents
	{
		public static _IEventThreadObjEvents_Event Open(object source)
		{
			var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IEventThreadObjEvents_Event), typeof(ComEventInterfaceAttribute));
			return (_IEventThreadObjEvents_Event)Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { source }, null);
		}
	}
}
