using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ANPOPLib;
using ANPOPLib.Stubs;
using MimeKit;
using MimeKit.Cryptography;
using Xunit;

namespace ANPOPLib.Tests
{
	public class MessageTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "anpop-" + Guid.NewGuid().ToString("N"));

		public MessageTests()
		{
			Registration.Register();
			Directory.CreateDirectory(folder);
		}

		public void Dispose() => Directory.Delete(folder, true);

		string Write(string name, string text)
		{
			string file = Path.Combine(folder, name);
			File.WriteAllText(file, text.Replace("\n", "\r\n"));
			return file;
		}

		string Save(string name, string subject, MimeEntity body)
		{
			string file = Path.Combine(folder, name);
			new MimeMessage { Subject = subject, Body = body }.WriteTo(file);
			return file;
		}

		/// <summary>
		/// A plain part followed by an HTML alternative; the second To address has no display name,
		/// and X-Tracking is a custom header that is read and later removed.
		/// </summary>
		const string Alternative = @"From: Ann Sender <ann@example.com>
To: Bob <bob@example.com>, carol@example.com
Cc: Dan <dan@example.com>
Reply-To: replies@example.com
Subject: Quarterly report
Date: Tue, 01 Dec 2026 10:00:00 +0000
X-Tracking: 42
MIME-Version: 1.0
Content-Type: multipart/alternative; boundary=""alt""

--alt
Content-Type: text/plain; charset=utf-8

Hello Bob
--alt
Content-Type: text/html; charset=utf-8

<p>Hello <b>Bob</b></p>
--alt--
";

		/// <summary>
		/// A plain body that is not an attachment, then two attachments: a base64 text part with a
		/// filename and a custom X-Note header, and an octet-stream part with a Content-ID but no
		/// filename.
		/// </summary>
		const string WithAttachments = @"From: ann@example.com
To: bob@example.com
Subject: Files
MIME-Version: 1.0
Content-Type: multipart/mixed; boundary=""mix""

--mix
Content-Type: text/plain

See attached.
--mix
Content-Type: text/plain; charset=utf-8; name=""notes.txt""
Content-Disposition: attachment; filename=""notes.txt""
Content-Transfer-Encoding: base64
X-Note: first

bm90ZXMgZm9yIEJvYg==
--mix
Content-Type: application/octet-stream
Content-Disposition: attachment
Content-ID: <blob@example.com>

ABC
--mix--
";

		[Fact]
		public void ReadsHeadersRecipientsAndBodies()
		{
			string file = Write("alt.eml", Alternative);
			POPMSG msg = new POPMSG();
			Assert.True(Marshal.IsComObject(msg));
			Assert.Equal(0, msg.ImportFile(file));

			Assert.Equal("Quarterly report", msg.GetSubject());
			Assert.Equal("Tue, 01 Dec 2026 10:00:00 +0000", msg.GetDate());
			Assert.Equal("Ann Sender", msg.GetFrom());
			Assert.Equal("ann@example.com", msg.GetFromAddress());
			Assert.Equal("replies@example.com", msg.GetReplyTo());
			Assert.Equal(2, msg.GetRecipientCount());
			Assert.Equal("Bob", msg.GetRecipientName(0));
			Assert.Equal("carol@example.com", msg.GetRecipientAddr(1));
			Assert.Equal(1, msg.GetCCCount());
			Assert.Equal("Dan", msg.GetCCName(0));
			Assert.Equal("dan@example.com", msg.GetCCAddr(0));
			Assert.Equal("42", msg.GetHeaderItem("X-Tracking"));
			Assert.StartsWith("From: Ann Sender <ann@example.com>", msg.GetHeader());
			Assert.DoesNotContain("Hello", msg.GetHeader());

			Assert.Equal("Hello Bob", msg.GetBodyText().Trim());
			Assert.Equal("<p>Hello <b>Bob</b></p>", msg.GetAltBody().Trim());
			Assert.Equal(0, msg.GetBodyFormat());
			Assert.Equal("utf-8", msg.GetBodyCharset());
			Assert.Equal(msg.GetBodyText().Length, msg.GetBodySize());
			Assert.Equal(new FileInfo(file).Length, msg.GetMessageSize());
			Assert.Equal(File.ReadAllBytes(file), (byte[])msg.GetMsgChunk());

			POPMSG header = new POPMSG();
			Assert.Equal(0, header.LoadHeader(file));
			Assert.Equal("Quarterly report", header.GetSubject());
			Assert.Equal("", header.GetBodyText());

			POPMSG html = new POPMSG();
			// With no plain part, the HTML part becomes the main body, GetBodyFormat gives 1, and
			// GetAltBody is empty because it needs a plain part for the HTML to be an alternative
			// to.
			html.ImportFile(Write("html.eml", "Subject: Only HTML\nContent-Type: text/html\n\n<p>Hi</p>\n"));
			Assert.Equal(1, html.GetBodyFormat());
			Assert.Equal("<p>Hi</p>", html.GetBodyText().Trim());
			Assert.Equal("", html.GetAltBody());
		}

		[Fact]
		public void ReadsSavesAndRemovesAttachments()
		{
			POPMSG msg = new POPMSG();
			Assert.Equal(0, msg.ImportFile(Write("files.eml", WithAttachments)));

			Assert.Equal(2, msg.GetAttachmentCount());
			Assert.Equal("notes.txt", msg.GetAttachmentName(0));
			Assert.True(msg.AttachmentHasName(0));
			Assert.False(msg.AttachmentHasName(1));
			// 13 is the decoded length, matching the 13 characters of the text checked next, not
			// the length of the base64 line.
			Assert.Equal(13, msg.GetAttachmentSize(0));
			Assert.Equal("notes for Bob", msg.GetAttachmentString(0));
			Assert.Equal(new byte[] { (byte)'A', (byte)'B', (byte)'C' }, (byte[])msg.GetAttachmentChunk(1));
			Assert.Equal("text/plain", msg.GetContentType(0));
			Assert.Equal("text/plain; charset=utf-8; name=\"notes.txt\"", msg.GetAttachmentCT(0));
			Assert.Equal("blob@example.com", msg.GetContentID(1));
			Assert.Equal("first", msg.GetATTHeader(0, "X-Note"));
			Assert.Contains("bm90ZXMgZm9yIEJvYg==", msg.GetAttachmentRaw(0));

			Assert.Equal(0, msg.SaveAttachment(folder, 0));
			Assert.Equal("notes for Bob", File.ReadAllText(Path.Combine(folder, "notes.txt")));
			Assert.Equal(0, msg.SaveAttachmentAs(Path.Combine(folder, "blob.bin"), 1));
			Assert.Equal(3, new FileInfo(Path.Combine(folder, "blob.bin")).Length);
			string all = Path.Combine(folder, "all");
			Directory.CreateDirectory(all);
			// The unnamed second attachment makes this -1: its empty name makes the target path
			// the folder itself, and writing to it fails. The first attachment is still saved,
			// because the results are combined with |.
			Assert.Equal(-1, msg.SaveAllAttachments(all));
			Assert.True(File.Exists(Path.Combine(all, "notes.txt")));

			// After index 0 is removed, the blob attachment moves to index 0 and the body part
			// stays.
			Assert.Equal(0, msg.RemoveAttachment(0));
			Assert.Equal(1, msg.GetAttachmentCount());
			Assert.Equal("blob@example.com", msg.GetContentID(0));
			Assert.Equal("See attached.", msg.GetBodyText().Trim());
		}

		[Fact]
		public void EditedHeadersSurviveExportAndImport()
		{
			POPMSG msg = new POPMSG();
			msg.ImportFile(Write("alt.eml", Alternative));
			msg.AddHeader("X-Folder", "Reports");
			msg.RemoveHeader("X-Tracking");
			string copy = Path.Combine(folder, "copy.eml");
			Assert.Equal(0, msg.ExportFile(copy));

			POPMSG again = new POPMSG();
			Assert.Equal(0, again.ImportFile(copy));
			Assert.Equal("Reports", again.GetHeaderItem("X-Folder"));
			Assert.Equal("", again.GetHeaderItem("X-Tracking"));
			Assert.Equal("Quarterly report", again.GetSubject());
			Assert.Equal("Hello Bob", again.GetBodyText().Trim());
		}

		[Fact]
		public void FileAndTextHelpers()
		{
			POPMSG msg = new POPMSG();
			string sub = Path.Combine(folder, "a", "b");
			Assert.Equal(0, msg.CreateFolder(sub));
			Assert.True(Directory.Exists(sub));
			string file = Write("gone.txt", "x");
			Assert.Equal(0, msg.DeleteFile(file));
			Assert.False(File.Exists(file));
			Assert.Equal(-1, msg.DeleteFile(file));

			// Style content is dropped, and the closing h1 and p tags and the br each give CRLF.
			// The whitespace in the paragraph collapses to one space, and the entity is decoded
			// once. No trailing line end follows, since body and html are not block tags.
			Assert.Equal("Title\r\nFish &amp; chips\r\nline one\r\nline two",
				msg.HtmlToText("<html><head><style>p {}</style></head><body><h1>Title</h1><p>Fish &amp;amp;\n chips</p>line one<br>line two</body></html>"));

			var local = (DateTime)msg.GMTToLocalDate("Tue, 01 Dec 2026 10:00:00 GMT");
			// Comparing with the UTC instant converted to local time keeps the test right in any
			// time zone.
			Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), local);
			Assert.Null(msg.GMTToLocalDate("not a date"));
		}

		[Fact]
		public void SignsVerifiesAndDecryptsSMime()
		{
			string pfx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "smime.pfx");
			using (var stream = File.OpenRead(pfx))
				Message.Certificates.Import(stream, "test");
			var body = new TextPart("plain") { Text = "secret plans" };
			var signer = new CmsSigner(pfx, "test");

			POPMSG msg = new POPMSG();
			msg.ImportFile(Save("signed.eml", "Signed", MultipartSigned.Create(Message.Certificates, signer, body)));
			Assert.Equal(1, msg.IsSigned());
			Assert.Equal(0, msg.IsEncrypted());
			Assert.Null(msg.Decrypt());
			// AutoDecode 1 replaces the body with the signed content, so afterwards the message
			// reads as unsigned and its body text is the plain original.
			var signatures = (DigitalSignatureCollection)msg.VerifySignature(0, 1);
			Assert.True(signatures.Single().Verify(true));
			Assert.Equal(0, msg.IsSigned());
			Assert.Equal("secret plans", msg.GetBodyText());

			var recipients = new CmsRecipientCollection { new CmsRecipient(signer.Certificate) };
			// Encrypting to the signer's own certificate means the imported private key can
			// decrypt it.
			msg.ImportFile(Save("sealed.eml", "Sealed", ApplicationPkcs7Mime.Encrypt(Message.Certificates, recipients, body)));
			Assert.Equal(1, msg.IsEncrypted());
			Assert.Null(msg.VerifySignature(0, 0));
			POPMSG plain = msg.Decrypt();
			Assert.Equal("secret plans", plain.GetBodyText());
			Assert.Equal("Sealed", plain.GetSubject());
			Assert.Equal(1, msg.IsEncrypted());
		}

		[Fact]
		public void MissingFilesAndIndicesOutOfRangeFail()
		{
			POPMSG msg = new POPMSG();
			string missing = Path.Combine(folder, "missing.eml");
			Assert.Equal(-1, msg.ImportFile(missing));
			Assert.Equal(-1, msg.LoadHeader(missing));

			msg.ImportFile(Write("files.eml", WithAttachments));
			// Out-of-range indices, including -1, give empty strings, -1, null or false instead of
			// throwing.
			Assert.Equal("", msg.GetAttachmentName(2));
			Assert.False(msg.AttachmentHasName(-1));
			Assert.Equal(-1, msg.GetAttachmentSize(2));
			Assert.Null(msg.GetAttachmentChunk(2));
			Assert.Equal("", msg.GetATTHeader(2, "X-Note"));
			Assert.Equal(-1, msg.SaveAttachmentAs(Path.Combine(folder, "x"), 2));
			Assert.Equal(-1, msg.RemoveAttachment(2));
			Assert.Equal("", msg.GetRecipientName(1));
			Assert.Equal("", msg.GetCCAddr(0));
		}
	}
}
