using System;

namespace Host
{
    /// <summary>The start: `dotnet run --project host -- [SceneName]` loads SplashScene (or the scene named), then reads
    /// commands from standard input, one a line, until the end of input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameHost.Start(args.Length > 0 ? args[0] : "SplashScene");
            string line;
            while ((line = Console.ReadLine()) != null) GameHost.Execute(line);
            GameHost.Stop();
            return 0;
        }
    }
}
