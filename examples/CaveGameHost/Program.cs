using System;
using UnityEngine;

namespace CaveGameHost {

    /// <summary>
    /// starts the cave game and reads the player's commands from standard input, one a line
    /// </summary>
    public static class Program {

        public static void Main() {
            CaveHost host = new CaveHost { RealTime = true };
            host.Start();
            string line;
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
                host.Run(line);
        }
    }
}
