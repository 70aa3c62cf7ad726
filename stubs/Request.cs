// Stand-in for the native component's POP3 request: the object a caller hands to
// Pop3Queue.SendRequest. The interface has no members, so neither has this.
using ANPOPLib;

namespace ANPOPLib.Stubs
{
	public class Request : pop3Request
	{
	}
}
