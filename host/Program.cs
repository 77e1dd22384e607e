// The start: does the engine's part of launching the game, headless.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
            Console.WriteLine($"host: {frames} frames");
            return 0;
        }
    }
}
