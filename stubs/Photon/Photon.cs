// Stand-in for the Photon client library (ExitGames.Client.Photon): PhotonPeer really connects to
// the address it is given, over TCP with length-prefixed frames, sends OpCustom operations and
// hands status changes and server responses to its listener from Service(), on the caller's thread.
// Protocol is the frame format, shared with the stand-in server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte
    {
        Udp,
        Tcp,
    }

    public enum StatusCode
    {
        Connect,
        Disconnect,
    }

    public enum PeerStateValue : byte
    {
        Disconnected,
        Connecting,
        Connected,
    }

    public enum DebugLevel : byte
    {
        OFF,
        ERROR,
        WARNING,
        INFO,
        ALL,
    }

    /// <summary>
    /// Lacks the library's ReturnCode and DebugMessage, so a response here carries only a code and
    /// parameters.
    /// </summary>
    public class OperationResponse
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// Has none of the library's members, such as Code and Parameters, because this stub never
    /// raises events.
    /// </summary>
    public class EventData
    {
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    public class PhotonPeer
    {
        readonly IPhotonPeerListener listener;
        readonly Queue<Action> incoming = new Queue<Action>();
        TcpClient client;

        /// <summary>
        /// protocolType is ignored, so this stub always talks TCP. The Photon library uses UDP when
        /// it is asked for it.
        /// </summary>
        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
        }

        public PeerStateValue PeerState { get; private set; }

        // serverAddress is "host:port"; the outcome comes as a status change from Service().
        public bool Connect(string serverAddress, string applicationName)
        {
            if (PeerState != PeerStateValue.Disconnected)
            {
                return false;
            }
            string[] hostPort = serverAddress.Split(':');
            // applicationName is never sent. The Photon library passes it to the server to choose
            // the application.
            TcpClient connection = new TcpClient();
            client = connection;
            PeerState = PeerStateValue.Connecting;
            new Thread(() => Receive(connection, hostPort[0], int.Parse(hostPort[1]))) { IsBackground = true }.Start();
            return true;
        }

        void Receive(TcpClient connection, string host, int port)
        {
            try
            {
                connection.Connect(host, port);
                Post(connection, () =>
                {
                    PeerState = PeerStateValue.Connected;
                    listener.OnStatusChanged(StatusCode.Connect);
                });
                Stream stream = connection.GetStream();
                Dictionary<byte, object> parameters;
                while ((parameters = Protocol.Read(stream, out byte code)) != null)
                {
                    // Every frame becomes an operation response, so OnEvent is never called here.
                    // The library tells server events apart from responses.
                    OperationResponse response = new OperationResponse { OperationCode = code, Parameters = parameters };
                    Post(connection, () => listener.OnOperationResponse(response));
                }
            }
            catch (Exception)
            {
            }
            // A connect that fails also ends here, as StatusCode.Disconnect. The library reports
            // an exception status such as ExceptionOnConnect instead.
            Post(connection, () =>
            {
                client = null;
                PeerState = PeerStateValue.Disconnected;
                listener.OnStatusChanged(StatusCode.Disconnect);
            });
        }

        // What a connection reports is dropped once the peer has left that connection.
        void Post(TcpClient connection, Action action)
        {
            lock (incoming)
            {
                incoming.Enqueue(() =>
                {
                    if (client == connection)
                    {
                        action();
                    }
                });
            }
        }

        public void Disconnect()
        {
            if (client == null)
            {
                return;
            }
            client.Close();
            client = null;
            PeerState = PeerStateValue.Disconnected;
            lock (incoming)
            {
                incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
            }
        }

        public void Service()
        {
            while (true)
            {
                Action action;
                lock (incoming)
                {
                    if (incoming.Count == 0)
                    {
                        return;
                    }
                    action = incoming.Dequeue();
                }
                action();
            }
        }

        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (PeerState != PeerStateValue.Connected)
            {
                return false;
            }
            try
            {
                // Written straight to the socket on the caller's thread, and sendReliable is
                // ignored. The library queues operations and sends them from Service or
                // SendOutgoingCommands.
                Protocol.Write(client.GetStream(), customOpCode, customOpParameters);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }

    // A frame is a 4-byte length, then the code and the parameters. Values are tagged: null, int,
    // byte (enums go as their byte), bool, string, and arrays of parameter tables.
    public static class Protocol
    {
        public static void Write(Stream stream, byte code, Dictionary<byte, object> parameters)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            writer.Write(0);
            writer.Write(code);
            WriteTable(writer, parameters ?? new Dictionary<byte, object>());
            writer.Seek(0, SeekOrigin.Begin);
            writer.Write((int)body.Length - 4);
            stream.Write(body.GetBuffer(), 0, (int)body.Length);
        }

        // Null at the end of the stream.
        public static Dictionary<byte, object> Read(Stream stream, out byte code)
        {
            code = 0;
            byte[] length = new byte[4];
            if (stream.ReadAtLeast(length, 4, false) < 4)
            {
                return null;
            }
            byte[] body = new byte[BitConverter.ToInt32(length)];
            stream.ReadExactly(body);
            BinaryReader reader = new BinaryReader(new MemoryStream(body));
            code = reader.ReadByte();
            return ReadTable(reader);
        }

        static void WriteTable(BinaryWriter writer, Dictionary<byte, object> table)
        {
            writer.Write((byte)table.Count);
            foreach (KeyValuePair<byte, object> pair in table)
            {
                writer.Write(pair.Key);
                switch (pair.Value)
                {
                    case null: writer.Write((byte)0); break;
                    case int i: writer.Write((byte)1); writer.Write(i); break;
                    case byte b: writer.Write((byte)2); writer.Write(b); break;
                    case Enum e: writer.Write((byte)2); writer.Write(Convert.ToByte(e)); break;
                    case bool flag: writer.Write((byte)3); writer.Write(flag); break;
                    case string s: writer.Write((byte)4); writer.Write(s); break;
                    case Dictionary<byte, object>[] rows:
                        writer.Write((byte)5);
                        writer.Write(rows.Length);
                        foreach (Dictionary<byte, object> row in rows)
                        {
                            WriteTable(writer, row);
                        }
                        break;
                    default: throw new ArgumentException("Photon can't carry a " + pair.Value.GetType());
                }
            }
        }

        static Dictionary<byte, object> ReadTable(BinaryReader reader)
        {
            Dictionary<byte, object> table = new Dictionary<byte, object>();
            for (int n = reader.ReadByte(); n > 0; n--)
            {
                byte key = reader.ReadByte();
                switch (reader.ReadByte())
                {
                    case 0: table[key] = null; break;
                    case 1: table[key] = reader.ReadInt32(); break;
                    case 2: table[key] = reader.ReadByte(); break;
                    case 3: table[key] = reader.ReadBoolean(); break;
                    case 4: table[key] = reader.ReadString(); break;
                    default:
                        Dictionary<byte, object>[] rows = new Dictionary<byte, object>[reader.ReadInt32()];
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i] = ReadTable(reader);
                        }
                        table[key] = rows;
                        break;
                }
            }
            return table;
        }
    }
}
