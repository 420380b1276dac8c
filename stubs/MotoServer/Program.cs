// Stand-in for the game's server, as a console program: GameServer on 127.0.0.1 (port 5055 unless
// --port says otherwise); lines typed at its console go to every player. It serves on after its
// input ends, until it is stopped.
using System;
using System.Threading;

GameServer server = new GameServer(args);
server.Start();
Console.WriteLine("MotoServer on 127.0.0.1:" + server.Port + "; commands: system TEXT | chat NICK TEXT");
string line;
while ((line = Console.ReadLine()) != null)
{
    server.Command(line);
}
Thread.Sleep(Timeout.Infinite);
