// Stand-in for the game's server: it holds the players in memory and answers every request the
// client sends, with the keys and types that MotoClientPeer's handlers read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonDll;
using ExitGames.Client.Photon;

public class GameServer
{
    class Player
    {
        public string account, nickName;
        public int bestRecord, revivesUsed;
        public bool racing, isPlaySound = true;
    }

    class Session
    {
        public TcpClient client;
        public Player player;
    }

    int port = 5055;
    int onlineMajor = 1, onlineMinor = 0, examineMajor = 1, examineMinor = 1;
    string downUrl = "http://127.0.0.1/moto.apk";
    int gameSeconds = 30;
    byte revives = 1;
    TcpListener listener;
    readonly object gate = new object();
    readonly List<Session> sessions = new List<Session>();
    readonly List<Player> players = new List<Player>();

    // Options: --port N (0 takes a free one), --online MAJOR.MINOR, --examine MAJOR.MINOR,
    // --url ADDRESS, --seconds N (a race), --revives N.
    public GameServer(params string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string value = args[i + 1];
            switch (args[i])
            {
                case "--port": port = int.Parse(value); break;
                case "--online": (onlineMajor, onlineMinor) = Version(value); break;
                case "--examine": (examineMajor, examineMinor) = Version(value); break;
                case "--url": downUrl = value; break;
                case "--seconds": gameSeconds = int.Parse(value); break;
                case "--revives": revives = byte.Parse(value); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
    }

    static (int, int) Version(string value)
    {
        string[] parts = value.Split('.');
        return (int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
        lock (gate)
        {
            sessions.ForEach(s => s.client.Close());
            sessions.Clear();
        }
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                Session session = new Session { client = listener.AcceptTcpClient() };
                lock (gate)
                {
                    sessions.Add(session);
                }
                new Thread(() => Serve(session)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
        }
    }

    void Serve(Session session)
    {
        try
        {
            Dictionary<byte, object> parameters;
            while ((parameters = Protocol.Read(session.client.GetStream(), out byte code)) != null)
            {
                lock (gate)
                {
                    Handle(session, (C2SOperationCode)code, parameters);
                }
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
        }
        lock (gate)
        {
            sessions.Remove(session);
        }
        session.client.Close();
    }

    // Lines typed at the console: "system TEXT" and "chat NICK TEXT", sent to every player.
    public void Command(string line)
    {
        string[] words = line.Split(' ', 3);
        lock (gate)
        {
            if (words[0] == "system" && words.Length > 1)
            {
                Broadcast(S2COperationCode.SystemText, Table(line.Substring(7)));
            }
            else if (words[0] == "chat" && words.Length > 2)
            {
                Broadcast(S2COperationCode.Chat, Table(words[1], words[2]));
            }
            else
            {
                Console.WriteLine("commands: system TEXT | chat NICK TEXT");
            }
        }
    }

    void Handle(Session session, C2SOperationCode code, Dictionary<byte, object> data)
    {
        Player player = session.player;
        if (code == C2SOperationCode.Version)
        {
            Send(session, S2COperationCode.Version, Table(onlineMajor, onlineMinor, examineMajor, examineMinor, downUrl));
        }
        else if (code == C2SOperationCode.Logon)
        {
            string account = (string)data[0];
            player = players.FirstOrDefault(p => p.account == account);
            if (player == null)
            {
                player = new Player { account = account, nickName = "玩家" + (players.Count + 1) };
                players.Add(player);
            }
            session.player = player;
            Send(session, S2COperationCode.Config, Table(gameSeconds, revives));
            Send(session, S2COperationCode.LogonSuccess, Table(player.account, player.nickName, player.bestRecord, Position(player), player.racing, player.isPlaySound));
            Send(session, S2COperationCode.UpdatePosition, Table((object)Rows()));
        }
        else if (player == null)
        {
            return;
        }
        else if (code == C2SOperationCode.GameStart)
        {
            player.racing = true;
            player.revivesUsed = 0;
            Send(session, S2COperationCode.GameStart, Table());
        }
        else if (code == C2SOperationCode.Revivie && player.revivesUsed < revives)
        {
            player.revivesUsed++;
            Send(session, S2COperationCode.ReviveSuccess, Table());
        }
        else if (code == C2SOperationCode.GameEnd)
        {
            int record = (int)data[0];
            bool recordBreak = record > player.bestRecord;
            player.racing = false;
            player.bestRecord = Math.Max(record, player.bestRecord);
            // Reason 0: the race is over; 1: a revive was left and given up.
            int overReason = (int)data[1] < revives ? 1 : 0;
            Send(session, S2COperationCode.GameEnd, Table(recordBreak, overReason, Position(player)));
            Broadcast(S2COperationCode.UpdatePosition, Table((object)Rows()));
        }
        else if (code == C2SOperationCode.ChangeNickName)
        {
            string nickName = (string)data[0];
            bool exists = players.Any(p => p != player && p.nickName == nickName);
            if (!exists)
            {
                player.nickName = nickName;
            }
            Send(session, S2COperationCode.ChangeNickNameResult, Table(exists ? enChangeNickNameResult.HaveExists : enChangeNickNameResult.Success));
        }
        else if (code == C2SOperationCode.ChangeSound)
        {
            player.isPlaySound = (bool)data[0];
        }
    }

    List<Player> Ranking() => players.Where(p => p.bestRecord > 0).OrderByDescending(p => p.bestRecord).Take(CommonDefine.positionCount).ToList();

    // A place in the ranking counts from 1; int.MaxValue is none.
    int Position(Player player)
    {
        int index = Ranking().IndexOf(player);
        return index < 0 ? int.MaxValue : index + 1;
    }

    Dictionary<byte, object>[] Rows() => Ranking().Select((p, i) => Table(p.nickName, i + 1, p.bestRecord)).ToArray();

    static Dictionary<byte, object> Table(params object[] values)
    {
        Dictionary<byte, object> table = new Dictionary<byte, object>();
        for (int i = 0; i < values.Length; i++)
        {
            table[(byte)i] = values[i];
        }
        return table;
    }

    void Send(Session session, S2COperationCode code, Dictionary<byte, object> data)
    {
        try
        {
            Protocol.Write(session.client.GetStream(), (byte)code, data);
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
        {
        }
    }

    void Broadcast(S2COperationCode code, Dictionary<byte, object> data)
    {
        sessions.ForEach(s => Send(s, code, data));
    }
}
