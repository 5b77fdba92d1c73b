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

		protected int byp;
		/// <summary>
		/// This counter is shared by all connections. Each instance takes the next value under byq,
		/// so ids are unique per process.
		/// </summary>
		public static int byo = XQ.C(61994);
		protected QN byr;
		protected static object byq = new object();
		protected DateTime bys = DateTime.UtcNow;

		public int get_H()
		{
			return byp;
		}

		public QN get_State()
		{
			return byr;
		}

		public SN()
		{
			lock(byq)
			{
				byp = byo++;
			}

			if(Global.Consts.DetailedLogs)
				Global.Log("Creating new connection with a name " + F() + ".");
		}

		public float H()
		{
			// Seconds since construction, measured in UTC so clock changes do not affect it.
			float f = (float)(DateTime.UtcNow - bys).TotalSeconds;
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

		/// <summary>
		/// Yields lines until a poll returns empty, so it never blocks. Iteration stops early when
		/// a blank line is read.
		/// </summary>
		public IEnumerable<string> PollAll()
		{
			while(true)
			{
				string received = Poll();

				if(received.Length == 0)
					break;

				yield return received;
			}
		}

		public abstract void G(string message);
		public abstract void E();
	}
}
