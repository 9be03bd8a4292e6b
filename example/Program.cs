using System;

// The start: plays the game from commands on standard input, one a line, and prints what a player
// would see after each. Arguments: the save folder (default "save") and a random seed.
public static class Program
{
	public static void Main(string[] args)
	{
		Scene.Start(args.Length > 0 ? args[0] : "save", args.Length > 1 ? int.Parse(args[1]) : (int?)null);
		Console.Write(Scene.Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "" || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			Scene.Do(line);
			Console.Write(Scene.Show());
		}
	}
}
