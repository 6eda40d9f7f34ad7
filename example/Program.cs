using UnityEngine;

// Plays the scene from typed input: one line of what the screen shows after each line read.
bool quit = false;
Application.quitting += () => quit = true;
var scene = new Scene();
string line;
while (!quit && (line = Console.ReadLine()) != null)
    Console.WriteLine(scene.Run(line));
