using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the example's scene as a player would, with its own saved data and terms.</summary>
    public static class Play
    {
        public const string Terms = "Durration=60;GoldenWool=2000;CashAmount=5;DogID=1;MultiplierValue=20";
        public static StringWriter Log;

        static Play()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
            Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-remote-settings.txt"));
        }

        /// <summary>A new player: no saved data.</summary>
        public static Scene NewPlayer(string terms = Terms)
        {
            PlayerPrefs.DeleteAll();
            return Restart(terms);
        }

        /// <summary>Another start on the saved data so far.</summary>
        public static Scene Restart(string terms = Terms)
        {
            File.WriteAllText(Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE"), "StarterPackData=" + terms + "\n");
            Log = new StringWriter();
            Console.SetOut(Log);
            return new Scene();
        }

        public static string Run(this Scene scene, params string[] commands)
        {
            string printed = "";
            foreach (string command in commands) printed += scene.Run(command);
            return printed;
        }

        /// <summary>The tutorial's route from the first bubble to its end.</summary>
        public static Scene AfterTutorial(string terms = Terms)
        {
            Scene scene = NewPlayer(terms);
            scene.Run("wait 1", "bubble", "wait 4", "bubble", "wait 4", "tap 51", "wait 2", "bubble", "wait 6", "bubble", "wait 1", "bubble", "wait 1", "tap 6", "wait 1");
            return scene;
        }
    }
}
