// The start of the game: the client scene is loaded, frames run in real time, and the lines typed
// at the console are carried out between frames. --server HOST:PORT points the client at a server
// (127.0.0.1:5055 unless given); --device ID stands for another machine's device id.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

string server = "127.0.0.1:5055";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--server")
    {
        server = args[i + 1];
    }
    else if (args[i] == "--device")
    {
        SystemInfo.deviceUniqueIdentifier = args[i + 1];
    }
}
Host host = new Host(server);
BlockingCollection<string> lines = new BlockingCollection<string>();
new Thread(() =>
{
    string typed;
    while ((typed = Console.ReadLine()) != null)
    {
        lines.Add(typed);
    }
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

Console.WriteLine(host.Execute("help"));
while (!host.quit && !PlayerHost.quitRequested && !lines.IsCompleted)
{
    if (lines.TryTake(out string line))
    {
        try
        {
            Console.Write(host.Execute(line));
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }
    host.Frame();
}
