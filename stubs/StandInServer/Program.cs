// Stand-in for the recitation service the client talks to (the real one is not available):
// started as `dotnet run --project stubs/StandInServer -- [port]`, it serves on 127.0.0.1.
int nPort = args.Length > 0 ? int.Parse(args[0]) : 8080;
var oServer = new StandInServer.Server();
oServer.Start("http://127.0.0.1:" + nPort + "/");
Console.WriteLine("stand-in server on http://127.0.0.1:" + nPort + "/ (Ctrl+C stops)");
Thread.Sleep(Timeout.Infinite);
