using System.Diagnostics;
using System.Threading.Tasks;
using ANPOPLib;
using ANPOPLib.Stubs;
using Xunit;

namespace ANPOPLib.Tests
{
	public class QueueTests
	{
		public QueueTests() => Registration.Register();

		[Fact]
		public void ListenerReceivesSentRequestsInOrder()
		{
			Pop3Queue listener = new Pop3Queue();
			Pop3Queue sender = new Pop3Queue();
			Assert.Equal(0, listener.Listen(1110, 5));
			pop3Request first = new Request(), second = new Request();

			Assert.Equal(0, sender.SendRequest("localhost", 1110, first));
			Assert.Equal(0, sender.SendRequest("127.0.0.1", 1110, second));
			// Requests wait until they are received, so the count is 2 here and 0 after the two
			// Receive calls, which return them in the order they were sent.
			Assert.Equal(2, listener.GetCurrentConnections());
			Assert.Same(first, listener.Receive(1));
			Assert.Same(second, listener.Receive(1));
			Assert.Equal(0, listener.GetCurrentConnections());
			listener.StopListen();
		}

		[Fact]
		public void SendsFailWithAReason()
		{
			Pop3Queue listener = new Pop3Queue();
			Pop3Queue sender = new Pop3Queue();
			Assert.Equal(-1, sender.SendRequest("localhost", 1111, new Request()));
			Assert.Contains("1111", sender.GetLastError());

			Assert.Equal(0, listener.Listen(1111, 1));
			Assert.Equal(-1, new Pop3Queue().Listen(1111, 1));
			Assert.Equal(-1, sender.SendRequest("mail.example.com", 1111, new Request()));
			Assert.Contains("mail.example.com", sender.GetLastError());
			// MaxConnections is 1, so the first send fills the port and the second fails.
			Assert.Equal(0, sender.SendRequest("localhost", 1111, new Request()));
			Assert.Equal(-1, sender.SendRequest("localhost", 1111, new Request()));
			Assert.Contains("connections", sender.GetLastError());

			listener.StopListen();
			Assert.Equal(-1, sender.SendRequest("localhost", 1111, new Request()));
			Assert.Contains("1111", sender.GetLastError());
		}

		[Fact]
		public void ReceiveWaitsUpToItsTimeoutForARequest()
		{
			Pop3Queue listener = new Pop3Queue();
			listener.Listen(1112, 1);
			var watch = Stopwatch.StartNew();
			Assert.Null(listener.Receive(1));
			// 900 ms rather than 1000 leaves room for timer and clock granularity.
			Assert.True(watch.ElapsedMilliseconds >= 900);

			pop3Request late = new Request();
			// The send comes from another thread after 200 ms; its PulseAll wakes the waiting
			// Receive well before the 10-second timeout.
			var sending = Task.Run(async () => {
				await Task.Delay(200);
				return new Pop3Queue().SendRequest("localhost", 1112, late);
			});
			Assert.Same(late, listener.Receive(10));
			Assert.Equal(0, sending.Result);
			listener.StopListen();
		}
	}
}
