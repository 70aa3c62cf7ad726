/*
 * Reads the mail message file named by the first argument and prints its subject, sender name and
 * address, date, each To and Cc recipient, the trimmed body text, and each attachment's name,
 * content type and size in bytes. With a second argument it creates that folder and saves every
 * attachment into it. The exit code is 2 when no arguments are given, 1 for a failed read or save,
 * and 0 for success.
 */
using System;
using ANPOPLib;
using ANPOPLib.Stubs;

namespace ANPOPLib.Example
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length == 0) {
				Console.Error.WriteLine("usage: Example.exe MESSAGE [FOLDER]");
				return 2;
			}
			// The host's part: on Windows, installing the native component registers its classes.
			Registration.Register();

			POPMSG msg = new POPMSG();
			// Only a result of 0 counts as a successful read; anything else stops the program
			// before it prints.
			if (msg.ImportFile(args[0]) != 0) {
				Console.Error.WriteLine("cannot read the message " + args[0]);
				return 1;
			}
			Console.WriteLine("Subject: " + msg.GetSubject());
			Console.WriteLine("From: " + msg.GetFrom() + " <" + msg.GetFromAddress() + ">");
			Console.WriteLine("Date: " + msg.GetDate());
			for (int i = 0; i < msg.GetRecipientCount(); i++)
				Console.WriteLine("To: " + msg.GetRecipientName(i) + " <" + msg.GetRecipientAddr(i) + ">");
			for (int i = 0; i < msg.GetCCCount(); i++)
				Console.WriteLine("Cc: " + msg.GetCCName(i) + " <" + msg.GetCCAddr(i) + ">");
			Console.WriteLine();
			Console.WriteLine(msg.GetBodyText().Trim());
			Console.WriteLine();
			for (int i = 0; i < msg.GetAttachmentCount(); i++)
				Console.WriteLine("Attachment: " + msg.GetAttachmentName(i) + " (" + msg.GetContentType(i) + ", " + msg.GetAttachmentSize(i) + " bytes)");

			if (args.Length > 1) {
				if (msg.CreateFolder(args[1]) != 0 || msg.SaveAllAttachments(args[1]) != 0) {
					Console.Error.WriteLine("cannot save the attachments in " + args[1]);
					return 1;
				}
				Console.WriteLine("Saved the attachments in " + args[1]);
			}
			return 0;
		}
	}
}
