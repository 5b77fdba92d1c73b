using System;
using System.Collections.Generic;
using System.Text;

namespace A
{
	/// <summary>
	/// One message of the reliable UDP channel (VN), or an acknowledgement of one. A data message
	/// longer than one datagram is split into numbered parts; each part travels as its own
	/// datagram and is acknowledged on its own.
	/// Datagram text: "M|connection|id|part|count|text" for a data part, and
	/// "A|connection|id|part|kind" for an acknowledgement: kind 0 acknowledges a message of one
	/// part, 1 and 2 one part of a longer message (2 when the receiver now holds it all).
	/// The obfuscated code read C, D and E both as values and as methods, which C# cannot declare:
	/// C and D are values here (each converts to what its callers take), E is a method, and the
	/// methods C(part, text), C(part) and C() are AddPart, Acknowledge and IsDueForResend.
	/// </summary>
	public sealed class MO
	{
		public enum LO
		{
			const_0,
			const_1
		}

		/// <summary>The message id, read as an int, or the kind of message, read as an LO.</summary>
		public struct Head
		{
			private readonly int id;
			private readonly LO type;

			public Head(int id, LO type)
			{
				this.id = id;
				this.type = type;
			}

			public static implicit operator int(Head head)
			{
				return head.id;
			}

			public static implicit operator LO(Head head)
			{
				return head.type;
			}
		}

		/// <summary>
		/// The part this datagram carries, read as an int, or the whole text, read as a string;
		/// indexed by a part number it gives that part's datagram.
		/// </summary>
		public struct Body
		{
			private readonly MO message;

			public Body(MO message)
			{
				this.message = message;
			}

			public static implicit operator int(Body body)
			{
				return body.message.part;
			}

			public static implicit operator string(Body body)
			{
				return body.message.GetText();
			}

			public string this[int part]
			{
				get { return message.GetPartDatagram(part); }
			}
		}

		/// <summary>Text per datagram, small enough for any network's datagram size.</summary>
		private const int MaxPartLength = 1000;

		/// <summary>An unacknowledged message is sent again after this many seconds.</summary>
		private const double ResendDelay = 0.5;

		private const char Separator = '|';

		private readonly string connectionId;
		private readonly LO type;
		private readonly int id;
		private readonly int part;
		private readonly int count;
		private readonly bool receiverComplete;
		private readonly Dictionary<int, string> parts = new Dictionary<int, string>();
		private readonly List<int> acknowledgedParts = new List<int>();
		private DateTime lastSendTime = DateTime.MinValue;

		/// <summary>A data message to send, split into parts.</summary>
		public MO(string connectionId, int id, string text)
		{
			this.connectionId = connectionId;
			this.type = LO.const_0;
			this.id = id;
			this.count = Math.Max(1, (text.Length + MaxPartLength - 1) / MaxPartLength);
			for (int index = 0; index < count; index++)
			{
				parts.Add(index, text.Substring(index * MaxPartLength, Math.Min(MaxPartLength, text.Length - index * MaxPartLength)));
			}
		}

		/// <summary>The acknowledgement of a message of one part.</summary>
		public MO(string connectionId, int id)
		{
			this.connectionId = connectionId;
			this.type = LO.const_1;
			this.id = id;
			this.count = 1;
		}

		/// <summary>The acknowledgement of one part of a message.</summary>
		public MO(string connectionId, int id, int part, bool receiverComplete)
		{
			this.connectionId = connectionId;
			this.type = LO.const_1;
			this.id = id;
			this.part = part;
			// Counted as a message in parts, so G() tells the two kinds of acknowledgement apart.
			this.count = 2;
			this.receiverComplete = receiverComplete;
		}

		private MO(string connectionId, int id, int part, int count, string text)
		{
			this.connectionId = connectionId;
			this.type = LO.const_0;
			this.id = id;
			this.part = part;
			this.count = count;
			parts.Add(part, text);
		}

		/// <summary>Reads a received datagram; null when it is not one of ours.</summary>
		public static MO Parse(string datagram)
		{
			string[] fields = datagram.Split(new char[] { Separator }, 6);
			int id;
			int part;
			int last;
			if (fields.Length < 5 || !int.TryParse(fields[2], out id) || !int.TryParse(fields[3], out part) || !int.TryParse(fields[4], out last))
			{
				return null;
			}
			if (fields[0] == "M" && fields.Length == 6 && last > 0 && part >= 0 && part < last)
			{
				return new MO(fields[1], id, part, last, fields[5]);
			}
			if (fields[0] == "A" && fields.Length == 5 && part >= 0)
			{
				if (last == 0)
				{
					return new MO(fields[1], id);
				}
				if (last == 1 || last == 2)
				{
					return new MO(fields[1], id, part, last == 2);
				}
			}
			return null;
		}

		public Head C
		{
			get { return new Head(id, type); }
		}

		public Body D
		{
			get { return new Body(this); }
		}

		/// <summary>Whether the message is in parts (an acknowledgement: of one part).</summary>
		public bool G()
		{
			return count > 1;
		}

		/// <summary>Whether every part is here.</summary>
		public bool E()
		{
			return parts.Count == count;
		}

		/// <summary>A received part's text.</summary>
		public string GetPartText(int partNumber)
		{
			return parts[partNumber];
		}

		/// <summary>Keeps a received part of this message.</summary>
		public void AddPart(int partNumber, string text)
		{
			if (!parts.ContainsKey(partNumber))
			{
				parts.Add(partNumber, text);
			}
		}

		/// <summary>Notes that the receiver acknowledged a part.</summary>
		public void Acknowledge(int partNumber)
		{
			if (!acknowledgedParts.Contains(partNumber))
			{
				acknowledgedParts.Add(partNumber);
			}
		}

		/// <summary>Whether the message waits for an acknowledgement longer than the resend delay.</summary>
		public bool IsDueForResend()
		{
			return !F() && (DateTime.UtcNow - lastSendTime).TotalSeconds > ResendDelay;
		}

		/// <summary>
		/// Whether the receiver has it all. It is asked when an acknowledgement arrives, which for
		/// a message of one part acknowledges the whole message.
		/// </summary>
		public bool F()
		{
			return !G() || acknowledgedParts.Count == count;
		}

		/// <summary>The parts still to be acknowledged.</summary>
		public IEnumerable<int> GetUnacknowledgedParts()
		{
			for (int index = 0; index < count; index++)
			{
				if (!acknowledgedParts.Contains(index))
				{
					yield return index;
				}
			}
		}

		/// <summary>The datagram of a message of one part, or of an acknowledgement.</summary>
		public string GetDatagram()
		{
			return type == LO.const_1 ? Join("A", part, G() ? (receiverComplete ? 2 : 1) : 0, null) : GetPartDatagram(0);
		}

		/// <summary>Notes the time of sending, from which a resend is timed.</summary>
		public void MarkSent()
		{
			lastSendTime = DateTime.UtcNow;
		}

		private string GetText()
		{
			StringBuilder text = new StringBuilder();
			for (int index = 0; index < count; index++)
			{
				string partText;
				if (parts.TryGetValue(index, out partText))
				{
					text.Append(partText);
				}
			}
			return text.ToString();
		}

		private string GetPartDatagram(int partNumber)
		{
			return Join("M", partNumber, count, parts[partNumber]);
		}

		private string Join(string kind, int partNumber, int last, string text)
		{
			string datagram = kind + Separator + connectionId + Separator + id + Separator + partNumber + Separator + last;
			return text == null ? datagram : datagram + Separator + text;
		}
	}
}
