using System.Collections.Generic;
using ANPOPLib;
using ANPOPLib.Stubs;
using Xunit;

namespace ANPOPLib.Tests
{
	public class EventTests
	{
		readonly EventSource source = new EventSource();
		readonly List<string> calls = new List<string>();

		void Rewrite(ref string response)
		{
			calls.Add("respond " + response);
			response = "+OK rewritten";
		}

		void Connected() => calls.Add("connected");

		/// <summary>
		/// The text goes by ref to each sink, so the result is whatever the handlers left in it;
		/// with no OnServerRespond handler it comes back unchanged.
		/// </summary>
		string Respond(string text)
		{
			source.Fire(sink => sink.OnServerRespond(ref text));
			return text;
		}

		[Fact]
		public void EventsReachTheirOwnHandlersAndByRefChangesGoBack()
		{
			var events = ComEvents.Open(source);
			events.OnServerRespond += Rewrite;
			events.OnConnected += Connected;

			Assert.Equal("+OK rewritten", Respond("+OK ready"));
			Assert.Equal(new[] { "respond +OK ready" }, calls);
			source.Fire(sink => sink.OnConnected());
			Assert.Equal(new[] { "respond +OK ready", "connected" }, calls);

			events.OnServerRespond -= Rewrite;
			events.OnConnected -= Connected;
		}

		[Fact]
		public void RemovingTheLastHandlerUnadvisesAndALaterAddStartsAgain()
		{
			var events = ComEvents.Open(source);
			// Removing a handler that was never added runs first, and the test expects it to
			// change nothing.
			events.OnServerRespond -= Rewrite;
			events.OnServerRespond += Rewrite;
			events.OnConnected += Connected;

			events.OnServerRespond -= Rewrite;
			Assert.Equal(1, source.SinkCount);
			Assert.Equal("+OK", Respond("+OK"));
			source.Fire(sink => sink.OnConnected());
			Assert.Equal(new[] { "connected" }, calls);

			events.OnConnected -= Connected;
			Assert.Equal(0, source.SinkCount);

			events.OnServerRespond += Rewrite;
			Assert.Equal("+OK rewritten", Respond("+OK again"));
			events.OnServerRespond -= Rewrite;
			events.OnConnected -= Connected;
			Assert.Equal(0, source.SinkCount);
		}

		[Fact]
		public void DisposeUnadvisesLiveSubscriptions()
		{
			var events = ComEvents.Open(source);
			events.OnConnected += Connected;
			events.OnError += (code, text) => calls.Add("error");

			((System.IDisposable)events).Dispose();
			Assert.Equal(0, source.SinkCount);
			source.Fire(sink => sink.OnConnected());
			Assert.Empty(calls);
		}
	}
}
