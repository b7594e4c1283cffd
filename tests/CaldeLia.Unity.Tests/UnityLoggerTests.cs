/*
 * Runs logging with UnityLogger.Log attached and the console redirected to a string, then checks
 * the rich-text lines written: one coloured line per message with time, level and text, a second
 * coloured line for details or an exception, and nothing for Debug.
 */
using System;
using System.IO;
using CaldeLia.Core.Logs;
using Xunit;

namespace CaldeLia.Unity.Tests {

    public class UnityLoggerTests {

        static string Console(Action log) {
            TextWriter previous = System.Console.Out;
            StringWriter output = new StringWriter();
            System.Console.SetOut(output);
            Logger.Message += UnityLogger.Log;
            try {
                log();
            }
            finally {
                // Detaching and restoring the console in finally leaves the static event and
                // Console.Out as they were even when the action throws.
                Logger.Message -= UnityLogger.Log;
                System.Console.SetOut(previous);
            }
            return output.ToString();
        }

        [Fact]
        public void WritesInfoWarningAndErrorWithDetails() {
            string output = Console(() => {
                Logger.Info(this, "started", "level 1");
                Logger.Warning(this, "slow");
                Logger.Error(this, "failed", new InvalidOperationException("no service"));
            });

            Assert.Matches(@"^<color=black>\d{4}-\d\d-\d\d \d\d:\d\d:\d\d - Info: started</color>\r?\n<color=grey>level 1</color>\r?\n", output);
            Assert.Contains("Warning: <color=#ffa000ff>", output);
            Assert.Contains(" - Warning: slow</color>", output);
            Assert.Contains("Error: <color=red>", output);
            Assert.Contains("<color=#800000ff>System.InvalidOperationException: no service</color>", output);
        }

        [Fact]
        public void WritesNoDetailsLineWithoutDetailsAndNothingForDebug() {
            string output = Console(() => {
                Logger.Info(this, "plain");
                Logger.Debug(this, "hidden");
            });

            // Without details an empty line still follows the message, and the Debug call adds
            // nothing after it.
            Assert.Matches(@"^<color=black>[^\n]* - Info: plain</color>\r?\n\r?\n$", output);
        }
    }
}
