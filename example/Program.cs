// The start: registers the scenes, opens the menu and runs typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("menu");
        for (int i = 0; i < 5; i++) Host.Frame();
        string line;
        while (!Commands.Quit && (line = Console.ReadLine()) != null)
        {
            string result = Commands.Run(line);
            if (result.Length > 0) Console.WriteLine(result);
        }
    }
}
