using System;
using System.IO;
using System.Linq;

// The start: `dotnet run --project example [android]`, then one command a line on standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		bool android = args.Contains("android");
		Host.Setup(Console.Out, android, Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
		Host.Run(Console.In);
	}
}
