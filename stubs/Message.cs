// Stand-in for the native component's message object: one mail message held as a MimeKit
// MimeMessage. Indices are 0-based; an int result is 0 for success and -1 for failure, an absent
// string is "".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ANPOPLib;
using MimeKit;
using MimeKit.Cryptography;
using MimeKit.Text;
using MimeKit.Utils;

namespace ANPOPLib.Stubs
{
	public class Message : POPMSG
	{
		/// <summary>Stands in for the user's certificate store; it starts empty.</summary>
		public static readonly TemporarySecureMimeContext Certificates = new TemporarySecureMimeContext();

		static readonly HashSet<HtmlTagId> blocks = new HashSet<HtmlTagId> {
			HtmlTagId.P, HtmlTagId.Div, HtmlTagId.LI, HtmlTagId.TR, HtmlTagId.Table, HtmlTagId.UL, HtmlTagId.OL,
			HtmlTagId.H1, HtmlTagId.H2, HtmlTagId.H3, HtmlTagId.H4, HtmlTagId.H5, HtmlTagId.H6,
			HtmlTagId.BlockQuote, HtmlTagId.Pre, HtmlTagId.Title };

		// Messages are written with CRLF line ends, as the native component writes them.
		static readonly FormatOptions format = new FormatOptions { NewLineFormat = NewLineFormat.Dos };

		MimeMessage message = new MimeMessage(new List<Header>());

		public Message() { }

		Message(MimeMessage message) { this.message = message; }

		static int Try(Action action)
		{
			try { action(); return 0; }
			catch (Exception) { return -1; }
		}

		static byte[] Written(Action<Stream> write)
		{
			var stream = new MemoryStream();
			write(stream);
			return stream.ToArray();
		}

		static byte[] Bytes(MimeEntity entity) => Written(stream => {
			if (entity is MimePart part)
				part.Content.DecodeTo(stream);
			else if (entity is MessagePart attached)
				attached.Message.WriteTo(format, stream);
			else
				entity.WriteTo(format, stream);
		});

		byte[] Bytes() => Written(stream => message.WriteTo(format, stream));

		MimeEntity Attachment(int index) => message.Attachments.ElementAtOrDefault(index);

		TextPart Body(bool html) => message.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment && (html ? p.IsHtml : p.IsPlain));

		TextPart MainBody => Body(false) ?? Body(true);

		static MailboxAddress At(InternetAddressList list, int index) => list.Mailboxes.ElementAtOrDefault(index);

		public int ImportFile(string FileName) => Try(() => message = MimeMessage.Load(FileName));

		public int ExportFile(string FileName) => Try(() => message.WriteTo(format, FileName));

		public int LoadHeader(string FileName) => Try(() => {
			using (var stream = File.OpenRead(FileName))
				message = new MimeMessage(new MimeParser(stream).ParseHeaders());
		});

		public string GetSubject() => message.Subject ?? "";

		public string GetDate() => message.Headers[HeaderId.Date] ?? "";

		public string GetReplyTo() => At(message.ReplyTo, 0)?.Address ?? "";

		public string GetFrom()
		{
			var from = At(message.From, 0);
			return string.IsNullOrEmpty(from?.Name) ? from?.Address ?? "" : from.Name;
		}

		public string GetFromAddress() => At(message.From, 0)?.Address ?? "";

		public string GetBodyText() => MainBody?.Text ?? "";

		public string GetAltBody() => Body(false) != null ? Body(true)?.Text ?? "" : "";

		public int GetBodyFormat() => Body(false) == null && Body(true) != null ? 1 : 0;

		public string GetBodyCharset() => MainBody?.ContentType.Charset ?? "";

		public int GetBodySize() => GetBodyText().Length;

		public int GetRecipientCount() => message.To.Mailboxes.Count();

		public string GetRecipientName(int nCount) => At(message.To, nCount)?.Name ?? "";

		public string GetRecipientAddr(int nCount) => At(message.To, nCount)?.Address ?? "";

		public int GetCCCount() => message.Cc.Mailboxes.Count();

		public string GetCCName(int nCount) => At(message.Cc, nCount)?.Name ?? "";

		public string GetCCAddr(int nCount) => At(message.Cc, nCount)?.Address ?? "";

		public string GetHeader() => Encoding.UTF8.GetString(Written(stream => message.Headers.WriteTo(format, stream)));

		public string GetHeaderItem(string sItem) => message.Headers[sItem] ?? "";

		public void AddHeader(string bstrKey, string bstrValue) => message.Headers.Add(bstrKey, bstrValue);

		public void RemoveHeader(string bstrKey) => message.Headers.RemoveAll(bstrKey);

		public int GetMessageSize() => Bytes().Length;

		public object GetMsgChunk() => Bytes();

		public int GetAttachmentCount() => message.Attachments.Count();

		public string GetAttachmentName(int nCount)
		{
			var entity = Attachment(nCount);
			return entity?.ContentDisposition?.FileName ?? entity?.ContentType.Name ?? "";
		}

		public bool AttachmentHasName(int Index) => GetAttachmentName(Index) != "";

		public object GetAttachmentChunk(int nCount) => Attachment(nCount) is MimeEntity entity ? Bytes(entity) : null;

		public int GetAttachmentSize(int nCount) => Attachment(nCount) is MimeEntity entity ? Bytes(entity).Length : -1;

		public string GetAttachmentString(int nIndex)
		{
			var entity = Attachment(nIndex);
			if (entity == null)
				return "";
			return entity is TextPart text ? text.Text : (entity.ContentType.CharsetEncoding ?? Encoding.UTF8).GetString(Bytes(entity));
		}

		public string GetAttachmentRaw(int nIndex) => Attachment(nIndex) is MimeEntity entity ? Encoding.UTF8.GetString(Written(stream => entity.WriteTo(format, stream))) : "";

		public string GetContentType(int nCount) => Attachment(nCount)?.ContentType.MimeType ?? "";

		public string GetAttachmentCT(int nIndex) => Attachment(nIndex)?.Headers[HeaderId.ContentType] ?? "";

		public string GetContentID(int nCount) => Attachment(nCount)?.ContentId ?? "";

		public string GetATTHeader(int Index, string Key) => Attachment(Index)?.Headers[Key] ?? "";

		public int SaveAttachment(string sPath, int nCount) => SaveAttachmentAs(Path.Combine(sPath, Path.GetFileName(GetAttachmentName(nCount))), nCount);

		public int SaveAttachmentAs(string sFile, int nCount) => Try(() => File.WriteAllBytes(sFile, Bytes(Attachment(nCount))));

		public int SaveAllAttachments(string sPath)
		{
			int result = 0;
			for (int i = 0; i < GetAttachmentCount(); i++)
				result |= SaveAttachment(sPath, i);
			return result;
		}

		public int RemoveAttachment(int nIndex)
		{
			var entity = Attachment(nIndex);
			for (var iter = new MimeIterator(message); entity != null && iter.MoveNext();)
				if (iter.Current == entity)
					return iter.Parent is Multipart parent && parent.Remove(entity) ? 0 : -1;
			return -1;
		}

		public int CreateFolder(string FolderName) => Try(() => Directory.CreateDirectory(FolderName));

		public int DeleteFile(string sFile) => File.Exists(sFile) ? Try(() => File.Delete(sFile)) : -1;

		public string HtmlToText(string Html)
		{
			var tokenizer = new HtmlTokenizer(new StringReader(Html));
			var text = new StringBuilder();
			bool hidden = false;
			while (tokenizer.ReadNextToken(out HtmlToken token)) {
				if (token is HtmlDataToken data && !hidden)
					text.Append(Regex.Replace(data.Data, @"\s+", " "));
				else if (token is HtmlTagToken tag) {
					if (tag.Id == HtmlTagId.Script || tag.Id == HtmlTagId.Style)
						hidden = !tag.IsEndTag;
					else if (tag.Id == HtmlTagId.Br || tag.IsEndTag && blocks.Contains(tag.Id))
						text.Append("\r\n");
				}
			}
			return Regex.Replace(text.ToString(), @" *\r\n *", "\r\n").Trim(' ');
		}

		public object GMTToLocalDate(string GMTDate) => DateUtils.TryParse(GMTDate, out DateTimeOffset date) ? (object)date.LocalDateTime : null;

		public int IsSigned() => message.Body is MultipartSigned || message.Body is ApplicationPkcs7Mime p && p.SecureMimeType == SecureMimeType.SignedData ? 1 : 0;

		public int IsEncrypted() => message.Body is ApplicationPkcs7Mime p && p.SecureMimeType == SecureMimeType.EnvelopedData ? 1 : 0;

		public object VerifySignature(int VerifyFlag, int AutoDecode)
		{
			DigitalSignatureCollection signatures;
			MimeEntity content;
			if (message.Body is MultipartSigned signed) {
				signatures = signed.Verify(Certificates);
				content = signed[0];
			} else if (IsSigned() == 1) {
				signatures = ((ApplicationPkcs7Mime)message.Body).Verify(Certificates, out content);
			} else {
				return null;
			}
			if (AutoDecode != 0)
				message.Body = content;
			return signatures;
		}

		public POPMSG Decrypt()
		{
			if (IsEncrypted() == 0)
				return null;
			try {
				var decrypted = MimeMessage.Load(new MemoryStream(Bytes()));
				decrypted.Body = ((ApplicationPkcs7Mime)message.Body).Decrypt(Certificates);
				return new Message(decrypted);
			} catch (Exception) {
				return null;
			}
		}

		/// <summary>Windows logon is not rebuilt: there is no Windows account here to log on to.</summary>
		public int ImpersonateUser(string User, string Password, string Domain) => -1;

		public void RevertToSelf() { }
	}
}
