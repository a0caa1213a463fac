// The start: loads the splash scene as the device would, then plays typed commands, one a line (see README).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line, output;
		while ((line = Console.ReadLine()) != null)
		{
			bool going = Host.Run(line, out output);
			if (output != null) Console.WriteLine(output);
			if (!going) return;
		}
		Engine.Quit();
	}
}
