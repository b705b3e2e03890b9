// Stand-in game server: one client connection, its framing and its login state.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

namespace GameServer
{
    public class Session
    {
        private const int MAX_FRAME_LENGTH = 16 * 1024 * 1024;

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly object _writeLock = new object();

        public Session(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
        }

        /// <summary>The logged-in account; null before login.</summary>
        public Account Account;
        public int ServerId;
        /// <summary>The account's player on ServerId; null until it has one.</summary>
        public Player Player;

        public void Send(Message msg)
        {
            string name = msg.GetType().Name;
            int id = MessageIdTable.GetId(name);
            if (id < 0)
            {
                Console.WriteLine("[GameServer] no message id for " + name);
                return;
            }
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msg));
            byte[] frame = new byte[8 + json.Length];
            WriteInt(frame, 0, 4 + json.Length);
            WriteInt(frame, 4, id);
            Buffer.BlockCopy(json, 0, frame, 8, json.Length);
            try
            {
                lock (_writeLock)
                {
                    _stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] send " + name + " failed: " + e.Message);
            }
        }

        public void Close()
        {
            _client.Close();
        }

        /// <summary>Reads one frame; false when the client has closed the connection.</summary>
        public bool ReadFrame(out int id, out string json)
        {
            id = 0;
            json = null;
            byte[] header = new byte[4];
            if (!ReadFully(header))
            {
                return false;
            }
            int length = ReadInt(header, 0);
            if (length < 4 || length > MAX_FRAME_LENGTH)
            {
                throw new InvalidDataException("bad frame length " + length);
            }
            byte[] body = new byte[length];
            if (!ReadFully(body))
            {
                return false;
            }
            id = ReadInt(body, 0);
            json = Encoding.UTF8.GetString(body, 4, length - 4);
            return true;
        }

        private bool ReadFully(byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int read = _stream.Read(buffer, offset, buffer.Length - offset);
                if (read <= 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }

        private static int ReadInt(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
