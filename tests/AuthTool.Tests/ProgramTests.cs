/*
 * These tests run AuthTool.dll as a separate `dotnet` process and check only what it prints to
 * standard output. Each test passes its verb and arguments through Run, which closes standard
 * input and waits for the process to exit. Gen and decrypt are tested together as a round trip.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Ctrip.Mobile.ServiceTool.Tests
{
    /// <summary>
    /// Runs the built AuthTool.dll as operators do, with its own App.config, and reads what it prints.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The pattern is anchored at the start and needs 64 uppercase hex characters: 32 for the
        /// IV, then 32 for the key, the split CreateAes reads. The `\r?` accepts either newline
        /// style.
        /// </summary>
        private const string KeyAndDone = "^key: [0-9A-F]{64}\r?\nDone!";

        private static string Run(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AuthTool.dll"));
            foreach (string arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            using (Process process = Process.Start(start))
            {
                // Input is redirected and then closed at once, so the tool never waits on a
                // console.
                process.StandardInput.Close();
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // leave the child process blocked.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void GenKeyPrintsANewIvAndKeyEachRun()
        {
            string first = Run("genkey");
            string second = Run("genkey");

            Assert.Matches(KeyAndDone, first);
            Assert.Matches(KeyAndDone, second);
            // Different output from two runs shows that the IV and key are freshly made each time,
            // not fixed.
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void DecryptGivesBackTheUidOfTheTicketThatGenPrints()
        {
            string gen = Run("gen", "alice");
            // The group stops at the first whitespace, which a Base64 ticket never contains.
            Match ticket = Regex.Match(gen, "^ticket: (\\S+)\r?\nDone!");
            Assert.True(ticket.Success, gen);

            // With standard input redirected, Console.ReadKey throws after the uid line.
            Assert.StartsWith("uid: alice" + Environment.NewLine, Run("decrypt", ticket.Groups[1].Value));
        }

        /// <summary>
        /// The empty InlineData passes no arguments at all, and "gen" alone has no uid.
        /// </summary>
        [Theory]
        [InlineData]
        [InlineData("unknown")]
        [InlineData("gen")]
        public void UsageIsPrintedForMissingOrUnknownArguments(params string[] args)
        {
            string output = Run(args);

            Assert.StartsWith("Usage: AuthTool", output);
            Assert.DoesNotContain("Done!", output);
        }

        [Fact]
        public void VerbsAreCaseInsensitive()
        {
            Assert.Matches(KeyAndDone, Run("GenKey"));
        }

        [Theory]
        [InlineData("gen")]
        [InlineData("decrypt")]
        public void AnEmptyArgumentIsPrintedAsArgumentNullException(string verb)
        {
            string output = Run(verb, "");

            Assert.StartsWith("System.ArgumentNullException", output);
            Assert.DoesNotContain("Done!", output);
        }

        [Fact]
        public void ATicketThatIsNotOneIsPrintedAsAnException()
        {
            string output = Run("decrypt", "notaticket");

            Assert.StartsWith("System.FormatException", output);
            Assert.DoesNotContain("Done!", output);
        }
    }
}
