// Stand-in for the Unity Android player: starts the app at InitScene and takes a person's commands
// (see DESIGN.md, "The start"), one a line on standard input.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var session = Session.Start(args);
            string line;
            while (!session.Ended && (line = Console.ReadLine()) != null)
            {
                string output = session.Run(line);
                if (output.Length > 0) Console.Write(output);
                Console.Out.Flush();
            }
            if (!session.Ended) session.Run("quit");
            return 0;
        }
    }
}
