// Plays the game as Unity would: builds the scene, runs the launch, then reads the player's commands from
// standard input, one a line (see README).
using System;

public static class Program
{
    public static void Main()
    {
        Player player = new Player();
        string line;
        while ((line = Console.ReadLine()) != null) player.Do(line);
    }
}
