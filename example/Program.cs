// Starts the game on the engine stand-in and reads one command a line until input ends.
using System;
using Example;

Scene scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(scene.Run(line));
}
