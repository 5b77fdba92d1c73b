/*
 * Runs one message connection over UDP on top of SN, adding ordering, acknowledgment and
 * resending. Outgoing text passed to G gets a sequential id and is sent through SendMessage. It is
 * then kept in pendingSent until acknowledgments arriving in H remove it, and
 * ResendPendingMessage, called at the start of each D, sends one overdue entry again. Incoming
 * messages reach H, which replies to each message of type MO.LO.const_0, collects parts in
 * receivedMessages and signals messageReceived once the next expected id is complete. D then hands
 * out text strictly in id order, while C rebuilds the UdpClient and moves the state value.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace A
{
    public class VN : SN
    {
        /// <summary>
        /// Passed into every outgoing MO, including the replies built in H.
        /// </summary>
        protected string connectionId;
        protected UdpClient udpClient;
        protected IPEndPoint remoteEndPoint;
        /// <summary>
        /// Guards udpClient, remoteEndPoint and the state changes made in C, SendMessage and E.
        /// </summary>
        protected object clientLock = new object();
        /// <summary>
        /// Outgoing messages keyed by id, kept until H finds them fully acknowledged; guarded by
        /// pendingSentLock.
        /// </summary>
        protected Dictionary<int, MO> pendingSent = new Dictionary<int, MO>();
        protected object pendingSentLock = new object();
        /// <summary>
        /// Incoming messages keyed by id, held until D delivers them in order; guarded by
        /// receivedLock.
        /// </summary>
        protected Dictionary<int, MO> receivedMessages = new Dictionary<int, MO>();
        protected object receivedLock = new object();
        /// <summary>
        /// An AutoResetEvent stays signaled after Set until one WaitOne consumes it, so a
        /// completion signaled before D waits is not lost.
        /// </summary>
        protected AutoResetEvent messageReceived = new AutoResetEvent(XQ.C(62150) != 0);
        protected DateTime lastActivityTime;
        /// <summary>
        /// Id given to the next message passed to G; grows by a fixed step per call.
        /// </summary>
        protected int nextSendId;
        /// <summary>
        /// Only the message with this id may be delivered by D, so later ids wait in
        /// receivedMessages until the gap before them is filled.
        /// </summary>
        protected int nextReceiveId;
        public VN(string a, UdpClient b, IPEndPoint g) : base()
        {
            lastActivityTime = DateTime.UtcNow;
            nextSendId = XQ.C(62154);
            nextReceiveId = XQ.C(62158);
            connectionId = a;
            udpClient = b;
            remoteEndPoint = g;
            state = (QN)XQ.C(62162);
        }
        public override string F()
        {
            return WQ.C(264272) + this.get_H() + WQ.C(263752);
        }
        /// <summary>
        /// C, E and SendMessage take clientLock on the same thread in nested calls; C# locks are
        /// reentrant, so this does not block itself.
        /// </summary>
        public override void C()
        {
            lock (clientLock)
            {
                // An existing client is closed through E and the activity clock is reset before
                // the state checks below run.
                if (udpClient != null)
                {
                    E();
                    lastActivityTime = DateTime.UtcNow;
                    state = (QN)XQ.C(62034);
                }
                if ((int)state == XQ.C(62038))
                {
                    try
                    {
                        if (Global.Consts.DetailedLogs)
                        {
                            Global.Log(WQ.C(264301));
                        }
                        var address = WQ.C(41168);
                        // The address string is parsed on every pass, so a parse or connect
                        // failure is caught below and leaves udpClient null with the state
                        // unchanged.
                        var endPoint = new IPEndPoint(IPAddress.Parse(address), Global.Consts.ActionServer.PortUDP);
                        udpClient = new UdpClient();
                        udpClient.Connect(endPoint);
                        state = (QN)XQ.C(62042);
                    }
                    catch (Exception ex)
                    {
                        if (Global.Consts.DetailedLogs)
                        {
                            Global.LogExceptionInfo(ex, WQ.C(264332));
                        }
                        udpClient = null;
                    }
                }
                if ((int)state == XQ.C(62046))
                {
                    // Once more than MaxTimeBetweenPings seconds pass without lastActivityTime
                    // being refreshed, the state is switched.
                    if ((DateTime.UtcNow - lastActivityTime).TotalSeconds > Global.Consts.ActionServer.MaxTimeBetweenPings)
                    {
                        state = (QN)XQ.C(62050);
                    }
                }
            }
        }
        /// <summary>
        /// Reports false both when the next id has not arrived and when it has arrived with parts
        /// still missing.
        /// </summary>
        protected bool IsNextMessageComplete()
        {
            lock (receivedLock)
            {
                if (receivedMessages.ContainsKey(nextReceiveId))
                {
                    return receivedMessages[nextReceiveId].E();
                }
            }
            return XQ.C(62054) != 0;
        }
        public void H(MO a, IPEndPoint b)
        {
            // IPEndPoint has no == overload, so this compares references and a new but equal
            // endpoint object still replaces the stored one.
            if (remoteEndPoint != b)
            {
                lock (clientLock)
                {
                    remoteEndPoint = b;
                }
            }
            var type = a.C;
            if (type == MO.LO.const_0)
            {
                // The reply is sent before any duplicate check, so a repeated message is answered
                // again; when a.G() holds, the reply also carries a.D and a.E().
                var reply = a.G() ? new MO(connectionId, a.C, a.D, a.E()) : new MO(connectionId, a.C);
                SendMessage(reply);
                lock (receivedLock)
                {
                    // Ids below nextReceiveId were already delivered by D, so such repeats are
                    // answered but not stored.
                    if (a.C >= nextReceiveId)
                    {
                        if (!receivedMessages.ContainsKey(a.C))
                        {
                            receivedMessages.Add(a.C, a);
                        }
                        else if (receivedMessages[a.C].G() && !receivedMessages[a.C].E())
                        {
                            // A repeat of a stored, unfinished message contributes only its own
                            // part, found through a.D.
                            var part = a.D;
                            receivedMessages[a.C].AddPart(part, a.GetPartText(part));
                        }
                        if (a.C == nextReceiveId && receivedMessages[a.C].E())
                        {
                            // Only completion of the exact next id wakes D; a later id that
                            // completes first stays stored silently.
                            this.messageReceived.Set();
                        }
                    }
                }
            }
            else if ((int)type == XQ.C(62058))
            {
                lock (pendingSentLock)
                {
                    if (pendingSent.ContainsKey(a.C))
                    {
                        if (a.G())
                        {
                            // Each acknowledgment marks the part named by a.D, and the entry is
                            // dropped once F() reports it done, which stops further resends.
                            pendingSent[a.C].Acknowledge(a.D);
                        }
                        if (pendingSent[a.C].F())
                        {
                            pendingSent.Remove(a.C);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// At most one due message is resent per call, and the send happens after pendingSentLock
        /// is released, so SendMessage never runs while that lock is held.
        /// </summary>
        protected void ResendPendingMessage()
        {
            MO toResend = null;
            lock (pendingSentLock)
            {
                foreach (var message in pendingSent.Values)
                {
                    if (message.IsDueForResend())
                    {
                        toResend = message;
                        break;
                    }
                }
            }
            if (toResend != null)
            {
                SendMessage(toResend);
            }
        }
        /// <summary>
        /// Waits up to a milliseconds for the next message in order, then returns its text and
        /// advances nextReceiveId, or returns an empty string on timeout or when the message is
        /// incomplete.
        /// </summary>
        public override string D(int a)
        {
            ResendPendingMessage();
            if (!IsNextMessageComplete())
            {
                // The wait is skipped when the message is already complete, and a timeout falls
                // through to the same check below.
                this.messageReceived.WaitOne(a);
            }
            lock (receivedLock)
            {
                if (receivedMessages.ContainsKey(nextReceiveId) && receivedMessages[nextReceiveId].E())
                {
                    var text = receivedMessages[nextReceiveId].D;
                    var key = nextReceiveId;
                    nextReceiveId = key + XQ.C(62062);
                    receivedMessages.Remove(key);
                    return text;
                }
            }
            return string.Empty;
        }
        protected void SendMessage(MO a)
        {
            // Any state other than the one checked here triggers C first, which may rebuild the
            // client before sending.
            if ((int)state != XQ.C(62066))
            {
                C();
            }
            lock (clientLock)
            {
                try
                {
                    if ((int)state == XQ.C(62070))
                    {
                        // For these messages only parts still unacknowledged are sent, each as its
                        // own ASCII datagram, so a resend skips acknowledged parts.
                        if (a.G() && a.C == MO.LO.const_0)
                        {
                            foreach (var partKey in a.GetUnacknowledgedParts())
                            {
                                var text = a.D[partKey];
                                var bytes = Encoding.ASCII.GetBytes(text);
                                var sent = udpClient.Send(bytes, bytes.Length);
                                if (Global.Consts.DetailedLogs)
                                {
                                    Global.Log(WQ.C(41759) + Time.timeSinceLevelLoad + WQ.C(264379) + sent + WQ.C(264394) + text + WQ.C(2528));
                                }
                            }
                        }
                        else
                        {
                            var text = a.GetDatagram();
                            var bytes = Encoding.ASCII.GetBytes(text);
                            var sent = udpClient.Send(bytes, bytes.Length);
                            if (Global.Consts.DetailedLogs)
                            {
                                Global.Log(WQ.C(41759) + Time.timeSinceLevelLoad + WQ.C(264379) + sent + WQ.C(264394) + text + WQ.C(2528));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Global.Consts.DetailedLogs)
                    {
                        Global.LogExceptionInfo(ex, WQ.C(264415));
                    }
                    // A send failure only changes the state; the exception is not rethrown to the
                    // caller.
                    state = (QN)XQ.C(62138);
                }
                finally
                {
                    // MarkSent runs even when the send failed or the state check skipped sending.
                    a.MarkSent();
                }
            }
        }
        /// <summary>
        /// The message is added to pendingSent after the send, keyed by its id, so later D calls
        /// can resend it until H removes it.
        /// </summary>
        public override void G(string a)
        {
            var id = connectionId;
            var messageId = nextSendId;
            nextSendId = messageId + XQ.C(62142);
            var message = new MO(id, messageId, a);
            SendMessage(message);
            lock (pendingSentLock)
            {
                pendingSent.Add(message.C, message);
            }
        }
        /// <summary>
        /// The state changes only when a client existed; calling E with no client does nothing but
        /// the log.
        /// </summary>
        public override void E()
        {
            if (Global.Consts.DetailedLogs)
            {
                Global.Log(WQ.C(264470));
            }
            lock (clientLock)
            {
                if (udpClient != null)
                {
                    try
                    {
                        udpClient.Close();
                    }
                    catch (Exception ex)
                    {
                        if (Global.Consts.DetailedLogs)
                        {
                            Global.LogExceptionInfo(ex, WQ.C(264523));
                        }
                    }
                    finally
                    {
                        // Cleared in finally, so the field is null even when Close throws.
                        udpClient = null;
                    }
                    state = (QN)XQ.C(62146);
                }
            }
        }
    }
}
