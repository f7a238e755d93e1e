// The start: loads scene 0, then runs one command a line from standard input (see README).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Launch();
		Console.Write(Scenes.Command("frames 1"));
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Scenes.Command(line));
	}
}
