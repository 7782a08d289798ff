using System;

// Starts the game at its first scene, then reads a player's actions from standard input, one a
// line, and prints the screen after each.
Console.Write(Host.Start());
string line;
while ((line = Console.ReadLine()) != null)
    Console.Write("> " + line + "\n" + Host.Do(line));
