extern alias LevelServerProgram;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Infrastructure;
using Infrastructures;
using Models;
using Models.Constants;
using Newtonsoft.Json;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One test's world: a fresh engine, its own save folder, the shipped Resources, billing unpaid, and
    /// the level server address on a free loopback port (a running server only when asked). Dispose
    /// fails the test when a script threw (the engine only logs it) and leaves nothing behind.
    /// </summary>
    public sealed class TestGame : IDisposable
    {
        private readonly TextWriter _console = Console.Error;
        private readonly StringWriter _log = new StringWriter();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        private readonly int _port = FreePort();
        private LevelServerProgram::LevelServer.Server _server;

        public TestGame(bool server = false)
        {
            EngineLoop.Reset();
            MarketUtility.PayForTests(false);
            ES3.Folder = _folder;
            Environment.SetEnvironmentVariable("SAVE_FOLDER", _folder);
            Environment.SetEnvironmentVariable("LEVEL_SERVER_ADDRESS", "http://127.0.0.1:" + _port);
            Resources.DataFolder = StaticValues.ResourcesFolder;
            Console.SetError(_log);
            if (server)
            {
                StartServer();
            }
        }

        public void StartServer()
        {
            _server = new LevelServerProgram::LevelServer.Server();
            _server.Start(_port);
        }

        /// <summary>Saves a player (null: none, a new player), starts the game through play/ and tells the screen.</summary>
        public static string Start(Action<PlayerSaveData> player = null)
        {
            if (player != null)
            {
                var data = new PlayerSaveData();
                player(data);
                ES3.Save("PlayerSaveData", JsonConvert.SerializeObject(data));
            }

            Session.Start();
            return Session.Do("screen");
        }

        /// <summary>Runs typed commands; their output joined.</summary>
        public static string Do(params string[] commands) => string.Concat(commands.Select(Session.Do));

        /// <summary>A player past the tutorial with chapters 1 and 2 done, the wheel spun now, and coins.</summary>
        public static void Veteran(PlayerSaveData player)
        {
            player.PlayerCoin = 1000;
            player.TutorialStep = TutorialStep.Finished;
            player.LastSolvedChapterNumber = 3;
            player.WheelsFortune = DateTime.Now;
            Finish(player, 1, 1, 2, 3, 4, 5);
            Finish(player, 2, Enumerable.Range(1, 10).ToArray());
        }

        public static void Finish(PlayerSaveData player, int chapter, params int[] levels)
        {
            player.CompletedLevels.AddRange(levels.Select(x => new ChapterLevel { ChapterNumber = chapter, LevelNumber = x }));
        }

        /// <summary>The player data as GameManager loads it from the save folder.</summary>
        public static PlayerSaveData Player()
        {
            GameManager.Instance.Initialize(null);
            return GameManager.Instance.PlayerSaveData;
        }

        /// <summary>Runs frames until the condition holds; fails after the given game time.</summary>
        public static void StepUntil(Func<bool> done, float seconds = 10)
        {
            for (var frames = (int) (seconds / EngineLoop.FixedStep); !done(); frames--)
            {
                Assert.True(frames > 0, "timed out");
                EngineLoop.Step();
            }
        }

        public void Dispose()
        {
            _server?.Stop();
            EngineLoop.Reset();
            MarketUtility.PayForTests(false);
            Environment.SetEnvironmentVariable("SAVE_FOLDER", null);
            Environment.SetEnvironmentVariable("LEVEL_SERVER_ADDRESS", null);
            Console.SetError(_console);
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }

            Assert.DoesNotContain("Exception:", _log.ToString());
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
