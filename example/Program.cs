using System;

// Starts the game and reads the player's commands, one a line, until `quit` or the end.
public static class Program {
	public static void Main() {
		Host.Start();
		while (Host.Command(Console.ReadLine() ?? "quit")) {
		}
	}
}
