// Starts the game in the folder it runs in and plays the player's typed commands, one a line,
// printing a status line after each; quit or the end of the input saves and ends it.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

Application.persistentDataPath = Directory.GetCurrentDirectory();
SceneManager.LoadScene(Scene.Build);
Engine.Step(Scene.Frame);
Console.WriteLine("> " + Scene.Status());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Scene.Command(line);
    Console.WriteLine("> " + Scene.Status());
}
Engine.Send("OnApplicationQuit");
