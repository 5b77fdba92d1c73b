/*
 * Base for named connections. Each instance takes a unique id from the static counter under idLock
 * and records its UTC creation time, and H() gives its age in seconds. Subclasses supply the name
 * (F), receive (D with a timeout), send (G) and close (E). Poll is a zero-timeout receive.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public abstract class SN
	{
		public enum QN
		{
			C,
			D,
			E,
			F
		}

		protected int instanceId;
		/// <summary>
		/// This counter is shared by all connections. Each instance takes the next value under idLock,
		/// so ids are unique per process.
		/// </summary>
		public static int nextInstanceId = XQ.C(61994);
		protected QN state;
		protected static object idLock = new object();
		protected DateTime createdAtUtc = DateTime.UtcNow;

		public int get_H()
		{
			return instanceId;
		}

		public QN get_State()
		{
			return state;
		}

		public SN()
		{
			lock(idLock)
			{
				instanceId = nextInstanceId++;
			}

			if(Global.Consts.DetailedLogs)
				Global.Log("Creating new connection with a name " + F() + ".");
		}

		public float H()
		{
			float f = (float)(DateTime.UtcNow - createdAtUtc).TotalSeconds;
			return f;
		}

		public virtual void C()
		{
		}

		public abstract string F();

		public abstract string D(int timeout);

		public string Poll()
		{
			return D(0);
		}

		public IEnumerable<string> PollAll()
		{
			while(true)
			{
				string received = Poll();

				// An empty result ends the enumeration, so a received empty line also stops it.
				if(received.Length == 0)
					break;

				yield return received;
			}
		}

		public abstract void G(string message);
		public abstract void E();
	}
}
