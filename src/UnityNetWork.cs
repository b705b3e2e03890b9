/*
 * Runs one socket thread per connection attempt and passes its results to the frame loop through a
 * locked event queue. StartNetWork goes through StopNetWork, which increments the connection id,
 * and gives the new thread that id. The thread publishes its client and stream, and queues events,
 * only while that id is still current, and Update skips any dequeued event whose id is stale, so a
 * stopped or replaced connection cannot change current state. SendMessage writes to the published
 * stream from the caller's thread. _curNetState, the lock flag and the failed-to-send queue are
 * never touched by RunSocket. Any received message clears the lock that a locking send set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game server connection: TCP to IPAddress:Port. A frame is a 4-byte big-endian length of the
/// rest of the frame, a 4-byte big-endian message id (MessageIdTable), then the message as UTF-8
/// JSON. A socket thread reads the frames and queues them; Update dispatches them through Protocol
/// on the frame loop. Messages sent while the link is down wait in the failed-to-send queue.
/// </summary>
public class UnityNetWork : Singleton<UnityNetWork>
{
    /// <summary>
    /// Upper bound on the length field of an incoming frame: 16 * 1024 * 1024 = 16,777,216 bytes.
    /// RunSocket treats a larger value, or one under 4, as a corrupt stream and drops the link
    /// instead of allocating the body.
    /// </summary>
    private const int MAX_FRAME_LENGTH = 16 * 1024 * 1024;

    /// <summary>
    /// Droped covers both a failed connect and a broken or closed stream.
    /// </summary>
    private enum NetEventType
    {
        Connected,
        Received,
        Droped
    }

    /// <summary>
    /// ConnectionId stamps the attempt that made the event. Msg is null for Connected, for Droped
    /// and for a received id with no known type. For an unknown id, Info carries the id and its
    /// table name; for Droped, it carries the reason.
    /// </summary>
    private class NetEvent
    {
        public int ConnectionId;
        public NetEventType Type;
        public Message Msg;
        public string Info;
    }

    /// <summary>
    /// Raised from Update after the socket connects, and before any message of that connection is
    /// dispatched.
    /// </summary>
    public event Callback OnConnectedEvent;
    /// <summary>
    /// Raised from Update on a drop. The argument is true when the failed-to-send queue is not
    /// empty.
    /// </summary>
    public event Callback<bool> OnNetDropedEvent;
    /// <summary>
    /// Raised only when the lock flag actually changes, through SetLock.
    /// </summary>
    public event Callback<LockMsgStatus> OnLockMsgStatusChangeEvent;

    private Protocol _protocol = new Protocol();
    private string _ipAddress;
    private int _port;
    private NetState _curNetState = NetState.None;
    /// <summary>
    /// Incremented in Update for each Received event, unknown ids included, and never reset, not
    /// even by StopNetWork.
    /// </summary>
    private int _receivedMessageCount;
    private bool _isLocked;
    /// <summary>
    /// Each entry pairs a message with its isLock flag. Entries stay in order until
    /// ResendFailedToSendMessage or ClearFailedToSendMessage runs.
    /// </summary>
    private List<KeyValuePair<Message, bool>> _failedToSendMessages = new List<KeyValuePair<Message, bool>>();

    // Shared with the socket thread.
    private readonly object _lock = new object();
    /// <summary>
    /// Incremented by every StopNetWork, and so by every StartNetWork. An attempt stamped with a
    /// different id is stale: its thread closes its own client, Enqueue refuses its events, and
    /// Update skips any of its events already queued.
    /// </summary>
    private int _connectionId;
    /// <summary>
    /// Set by the socket thread only after it connects and only while its id is current. Cleared by
    /// StopNetWork and by a handled drop.
    /// </summary>
    private TcpClient _client;
    private NetworkStream _stream;
    private Queue<NetEvent> _events = new Queue<NetEvent>();

    public Protocol Protocol
    {
        get { return _protocol; }
    }

    public string IPAddress
    {
        get { return _ipAddress; }
        set { _ipAddress = value; }
    }

    public int Port
    {
        get { return _port; }
        set { _port = value; }
    }

    public NetState CurNetState
    {
        get { return _curNetState; }
    }

    /// <summary>
    /// Messages received since the start, over every connection.
    /// </summary>
    public int ReceivedMessageCount
    {
        get { return _receivedMessageCount; }
    }

    public int FailedToSendMessageCount
    {
        get { return _failedToSendMessages.Count; }
    }

    /// <summary>
    /// Drops the current connection, if any, and connects to IPAddress:Port. OnConnectedEvent or
    /// OnNetDropedEvent tells the outcome.
    /// </summary>
    public void StartNetWork()
    {
        // StopNetWork has just incremented _connectionId, so the id read here belongs to this
        // attempt alone.
        StopNetWork();
        int connectionId;
        lock (_lock)
        {
            connectionId = _connectionId;
        }
        _curNetState = NetState.Connecting;
        // The address and port are copied into locals captured by the thread, so changing
        // IPAddress or Port later does not affect this attempt.
        string ipAddress = _ipAddress;
        int port = _port;
        Thread thread = new Thread(delegate() { RunSocket(connectionId, ipAddress, port); });
        thread.IsBackground = true;
        thread.Name = "UnityNetWork";
        thread.Start();
    }

    /// <summary>
    /// Closes the connection without raising OnNetDropedEvent; what it had not yet dispatched is
    /// dropped.
    /// </summary>
    public void StopNetWork()
    {
        TcpClient client;
        lock (_lock)
        {
            // Incrementing before closing makes every event the old thread queues from now on
            // stale, as well as any already queued. Closing its client below therefore raises no
            // OnNetDropedEvent.
            ++_connectionId;
            client = _client;
            _client = null;
            _stream = null;
            _events.Clear();
        }
        if (client != null)
        {
            // Closed outside the lock. The old thread's pending Read then fails, and Enqueue
            // discards its Droped event because the id no longer matches.
            client.Close();
        }
        _curNetState = NetState.None;
        // No reply will come on this connection, so a pending lock is released.
        SetLock(false);
    }

    public void SendMessage(Message msg)
    {
        SendMessage(msg, true);
    }

    /// <summary>
    /// isLock: the request waits for a reply, so messages are locked (OnLockMsgStatusChangeEvent)
    /// until the next message comes. While the link is down the message waits in the
    /// failed-to-send queue.
    /// </summary>
    public void SendMessage(Message msg, bool isLock)
    {
        NetworkStream stream;
        lock (_lock)
        {
            stream = _stream;
        }
        // Both the state and the stream are tested. The stream is published before Update handles
        // Connected, so a send made in between is still queued rather than written.
        if (_curNetState != NetState.Connected || stream == null)
        {
            _failedToSendMessages.Add(new KeyValuePair<Message, bool>(msg, isLock));
            return;
        }

        string name = msg.GetType().Name;
        int id = MessageIdTable.GetId(name);
        // A negative id means the type name has no entry. The message is logged and discarded, not
        // queued.
        if (id < 0)
        {
            Debug.LogError("No message id for: " + name);
            return;
        }

        byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msg));
        // Worked example: a 10-byte JSON body makes an 18-byte frame. The length field holds 14
        // (the id plus the JSON, excluding the length field itself), then come the id and the
        // JSON.
        byte[] frame = new byte[8 + json.Length];
        WriteInt(frame, 0, 4 + json.Length);
        WriteInt(frame, 4, id);
        Buffer.BlockCopy(json, 0, frame, 8, json.Length);
        try
        {
            // Written outside the lock, from the caller's thread.
            stream.Write(frame, 0, frame.Length);
        }
        catch (Exception e)
        {
            // Closing the socket makes the socket thread report the drop.
            Debug.LogWarning("Failed to send " + name + ": " + e.Message);
            // Re-queued with its lock flag, so a later resend still knows whether it waits for a
            // reply.
            _failedToSendMessages.Add(new KeyValuePair<Message, bool>(msg, isLock));
            lock (_lock)
            {
                if (_client != null)
                {
                    _client.Close();
                }
            }
            return;
        }

        // The lock is set only after a successful write, so a queued message does not lock until
        // it is actually sent.
        if (isLock)
        {
            SetLock(true);
        }
    }

    public void ClearFailedToSendMessage()
    {
        _failedToSendMessages.Clear();
    }

    /// <summary>
    /// Sends the queued messages again, in order; those that still cannot go stay queued.
    /// </summary>
    public void ResendFailedToSendMessage()
    {
        // The queue is copied and cleared first because SendMessage re-adds anything that fails;
        // re-adding into the list being looped over would make it grow. For example, three queued
        // messages sent while the link is still down go back in the same order.
        List<KeyValuePair<Message, bool>> messages = new List<KeyValuePair<Message, bool>>(_failedToSendMessages);
        _failedToSendMessages.Clear();
        for (int i = 0; i < messages.Count; ++i)
        {
            SendMessage(messages[i].Key, messages[i].Value);
        }
    }

    /// <summary>
    /// Drains every queued event each frame, dequeuing one at a time under the lock and handling
    /// each with the lock released. If a handler calls StopNetWork, which clears the queue, the
    /// loop then simply finds the queue empty.
    /// </summary>
    private void Update()
    {
        while (true)
        {
            NetEvent netEvent;
            lock (_lock)
            {
                if (_events.Count == 0)
                {
                    break;
                }
                netEvent = _events.Dequeue();
                // Skips events of a stopped or replaced connection; continue goes back to the loop
                // and takes the lock afresh.
                if (netEvent.ConnectionId != _connectionId)
                {
                    continue;
                }
            }

            switch (netEvent.Type)
            {
                case NetEventType.Connected:
                    _curNetState = NetState.Connected;
                    if (OnConnectedEvent != null)
                    {
                        OnConnectedEvent();
                    }
                    break;
                case NetEventType.Received:
                    ++_receivedMessageCount;
                    // Any received message, even one of unknown type, counts as the reply and
                    // releases the lock.
                    SetLock(false);
                    if (netEvent.Msg == null)
                    {
                        Debug.LogWarning("Dropped unknown message: " + netEvent.Info);
                    }
                    else
                    {
                        _protocol.Dispatch(netEvent.Msg);
                    }
                    break;
                case NetEventType.Droped:
                    if (Global.LOG)
                    {
                        Debug.Log("Net droped: " + netEvent.Info);
                    }
                    // Closes and forgets the socket of this connection; a later StartNetWork opens
                    // a new one.
                    lock (_lock)
                    {
                        if (_client != null)
                        {
                            _client.Close();
                        }
                        _client = null;
                        _stream = null;
                    }
                    _curNetState = NetState.Droped;
                    SetLock(false);
                    if (OnNetDropedEvent != null)
                    {
                        OnNetDropedEvent(_failedToSendMessages.Count > 0);
                    }
                    break;
            }
        }
    }

    protected override void OnDestroy()
    {
        // Stopping first makes the socket thread's eventual drop stale, so no handler runs for a
        // destroyed object.
        StopNetWork();
        base.OnDestroy();
    }

    /// <summary>
    /// Two locking sends in a row raise Lock only once, because only a real change raises the
    /// event.
    /// </summary>
    private void SetLock(bool isLocked)
    {
        if (_isLocked == isLocked)
        {
            return;
        }
        _isLocked = isLocked;
        if (OnLockMsgStatusChangeEvent != null)
        {
            OnLockMsgStatusChangeEvent(isLocked ? LockMsgStatus.Lock : LockMsgStatus.Unlock);
        }
    }

    #region socket thread

    /// <summary>
    /// Body of the socket thread for one attempt. It connects, publishes the client, then reads
    /// frames until the stream fails, turning each frame into a queued event tagged with
    /// connectionId.
    /// </summary>
    private void RunSocket(int connectionId, string ipAddress, int port)
    {
        TcpClient client = new TcpClient();
        try
        {
            // Blocks this thread, not the frame loop, until the connection is made or fails.
            client.Connect(ipAddress, port);
        }
        catch (Exception e)
        {
            client.Close();
            Enqueue(connectionId, NetEventType.Droped, null, "connect failed: " + e.Message);
            return;
        }

        NetworkStream stream = client.GetStream();
        lock (_lock)
        {
            // StopNetWork or another StartNetWork ran while this one was connecting. This client
            // is closed, never published, and raises no event.
            if (connectionId != _connectionId)
            {
                client.Close();
                return;
            }
            _client = client;
            _stream = stream;
        }
        // Queued before any frame is read, so Update handles Connected before any message of this
        // connection.
        Enqueue(connectionId, NetEventType.Connected, null, null);

        byte[] header = new byte[4];
        try
        {
            while (true)
            {
                ReadFully(stream, header, 4);
                int length = ReadInt(header, 0);
                // Example: a length field of 2 is shorter than the 4-byte id and drops the link. A
                // length of 4 is a frame holding only an id, with empty JSON text.
                if (length < 4 || length > MAX_FRAME_LENGTH)
                {
                    throw new InvalidDataException("bad frame length " + length);
                }
                byte[] body = new byte[length];
                ReadFully(stream, body, length);
                int id = ReadInt(body, 0);
                string json = Encoding.UTF8.GetString(body, 4, length - 4);
                Type type = MessageIdTable.GetMessageType(id);
                if (type == null)
                {
                    // An unknown id is still queued as Received, with no Msg, so it counts toward
                    // ReceivedMessageCount and releases the lock.
                    Enqueue(connectionId, NetEventType.Received, null, id + " " + MessageIdTable.GetName(id));
                }
                else
                {
                    // A deserialization error throws into the catch below and drops the
                    // connection.
                    Message msg = (Message)JsonConvert.DeserializeObject(json, type);
                    Enqueue(connectionId, NetEventType.Received, msg, null);
                }
            }
        }
        catch (Exception e)
        {
            Enqueue(connectionId, NetEventType.Droped, null, e.Message);
        }
    }

    /// <summary>
    /// Runs on the socket thread. The id test uses the same lock that StopNetWork holds while it
    /// increments the id and clears the queue, so no event of a stopped attempt gets in after the
    /// clear.
    /// </summary>
    private void Enqueue(int connectionId, NetEventType type, Message msg, string info)
    {
        NetEvent netEvent = new NetEvent();
        netEvent.ConnectionId = connectionId;
        netEvent.Type = type;
        netEvent.Msg = msg;
        netEvent.Info = info;
        lock (_lock)
        {
            if (connectionId == _connectionId)
            {
                _events.Enqueue(netEvent);
            }
        }
    }

    /// <summary>
    /// Stream.Read may return fewer bytes than asked for, so this loops until count bytes are in. A
    /// return of 0 means the peer closed; it is turned into an exception so that RunSocket reports
    /// a drop.
    /// </summary>
    private static void ReadFully(Stream stream, byte[] buffer, int count)
    {
        int offset = 0;
        while (offset < count)
        {
            int read = stream.Read(buffer, offset, count - offset);
            if (read <= 0)
            {
                throw new EndOfStreamException("connection closed");
            }
            offset += read;
        }
    }

    /// <summary>
    /// Big-endian: the bytes 00 00 01 02 give 258. A first byte of 0x80 or more sets the sign bit
    /// and gives a negative value, which the length check in RunSocket rejects.
    /// </summary>
    private static int ReadInt(byte[] buffer, int offset)
    {
        return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
    }

    /// <summary>
    /// Big-endian inverse of ReadInt: 258 becomes 00 00 01 02.
    /// </summary>
    private static void WriteInt(byte[] buffer, int offset, int value)
    {
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }

    #endregion
}
