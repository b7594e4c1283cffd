/*
 * each test gets a new host whose score address is set in the environment before it starts, while
 * one score server started once on a free loopback port serves every test; the helpers find scene
 * objects by path, send commands that must each succeed, and run frames until a condition holds
 */
using System;
using System.Net;
using System.Net.Sockets;
using CaveGameHost;
using ScoresService;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaveGame.Tests {

    /// <summary>
    /// starts the game in the host, its score service pointed at a stand-in on this machine
    /// </summary>
    public abstract class HostTest {
        /// <summary>
        /// static initialisation runs once, so all tests share one server and its stored scores
        /// </summary>
        protected static readonly string ServiceAddress = StartService();
        protected readonly CaveHost host = new CaveHost();

        protected HostTest() {
            // set before Start so the started game can read it
            Environment.SetEnvironmentVariable("CAVE_SCORE_SERVICE", ServiceAddress);
            host.Start();
        }

        static string StartService() {
            // port 0 lets the system choose a free port; the probe is stopped so the server can
            // bind that port
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new ScoreServer(address).Start();
            return address;
        }

        protected GameLogic Game => Find<GameLogic>("/game");

        protected static T Find<T>(string path) => CaveHost.Locate(path).GetComponent<T>();

        protected static string TextOf(string path) => Find<Text>(path).text;

        protected static bool Shown(string path) => CaveHost.Locate(path).activeInHierarchy;

        protected void Play(params string[] commands) {
            // the command is the failure message, naming the one that failed
            foreach (string command in commands)
                Assert.True(host.Run(command), command);
        }

        /// <summary>
        /// runs frames until the condition holds, failing after the given game-less wall time
        /// </summary>
        protected void WaitFor(Func<bool> condition, int milliseconds = 10000) {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // a condition that already holds returns without running any frame
            while (!condition()) {
                Assert.True(DateTime.Now < end, "condition not met in time");
                // one frame per loop, with a one-millisecond sleep between frames
                Engine.Frame();
                System.Threading.Thread.Sleep(1);
            }
        }
    }
}
