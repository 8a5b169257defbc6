/*
 * Tests the dice game's Program in two ways. End to end, it runs the built program under a
 * pseudo-terminal with scripted keystrokes and reads numbers from the printed report. Directly, it
 * calls CheckForWin and RollDice and measures how the shared static winnings and prize counters
 * move. Rolls are random, so the RollDice tests either repeat a call until the wanted outcome
 * appears or accept every outcome the given faces allow.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace WindsOfFortuneTest.Tests
{
    /// <summary>
    /// Program's totals are static and shared, and xunit runs the tests of one class one at a
    /// time, so every test here compares totals before and after a call.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Runs the compiled program through the script utility, which gives it a pseudo-terminal
        /// instead of a redirected stream; the typescript goes to /dev/null, so only the program's
        /// output comes back.
        /// </summary>
        private static string RunInTerminal(string sKeys)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("script", "-qec \"dotnet " + typeof(Program).Assembly.Location + "\" /dev/null")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (Process process = Process.Start(startInfo))
            {
                process.StandardInput.Write(sKeys);
                // Closing stdin marks the end of the keys, so a prompt waiting for more input sees
                // end of stream rather than blocking.
                process.StandardInput.Close();
                // Reads all output before WaitForExit, because waiting first could deadlock once
                // the output pipe buffer fills.
                string sOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return sOutput;
            }
        }

        private static int ReportValue(string sOutput, string sLabel)
        {
            // Takes the number printed after the first "label: "; if the label is missing, the
            // group is empty and the conversion throws, failing the test.
            return Convert.ToInt32(Regex.Match(sOutput, sLabel + @": (\d+)").Groups[1].Value);
        }

        [Fact]
        public void StartPlaysTheGamesAskedForAndExitPlaysNone()
        {
            // The invalid entries around the game count of 5 are expected to produce both error
            // messages.
            string sOutput = RunInTerminal("x\n5\nqc");
            Assert.Contains("Error: The input is not a valid integer.", sOutput);
            Assert.Contains("Please enter a valid selection.", sOutput);
            Assert.Contains("Initial starting funds: 10", sOutput);
            // Each of the five games must end as exactly one of a win, a standard loss or a King
            // of Dace loss.
            Assert.Equal(5, ReportValue(sOutput, "Total Wins") + ReportValue(sOutput, "Total Standard Losses") + ReportValue(sOutput, "Total King of Dace Losses"));

            sOutput = RunInTerminal("3\nE");
            Assert.DoesNotContain("Roll #", sOutput);
            Assert.DoesNotContain("Initial starting funds", sOutput);
        }

        /// <summary>
        /// Index order here matches iCounter in CheckForWinPaysEachPrize, from 0 for windfalls
        /// through 6 for regicides.
        /// </summary>
        private static int[] Counters()
        {
            return new[] { Program.iTotalWindfall, Program.iTotalWindsOfFortune, Program.iTotalTradeWinds, Program.iTotalKnightsWager,
                Program.iTotalLettsOfMark, Program.iTotalGreatGames, Program.iTotalRegicides };
        }

        /// <summary>
        /// The columns are the four-of-a-kind counts, black die and roll number, then the expected
        /// result, the payout and the counter index that must rise, with -1 for none. Four Tarot
        /// with a 6 pays 40 on roll 2 but 20 on roll 3, and with a 5 pays nothing.
        /// </summary>
        [Theory]
        [InlineData(4, 0, 0, 2, 3, 1, 1, 0)]
        [InlineData(4, 0, 0, 4, 3, 1, 2, 1)]
        [InlineData(4, 0, 0, 6, 3, 1, 2, 2)]
        [InlineData(0, 4, 0, 3, 3, 1, 3, 3)]
        [InlineData(0, 4, 0, 5, 3, 1, 4, 4)]
        [InlineData(0, 4, 0, 6, 3, 1, 5, 5)]
        [InlineData(0, 0, 4, 6, 3, 1, 20, 6)]
        [InlineData(0, 0, 4, 6, 2, 1, 40, 6)]
        [InlineData(0, 0, 4, 5, 2, 0, 0, -1)]
        public void CheckForWinPaysEachPrize(int iWinds, int iSuits, int iTarot, int iBlackDice, int iRollNumber, int iExpectedResult, int iExpectedWinnings, int iCounter)
        {
            int iWinningsBefore = Program.iWinnings;
            int[] iCountersBefore = Counters();

            Assert.Equal(iExpectedResult, Program.CheckForWin(iWinds, iSuits, iTarot, iBlackDice, iRollNumber));

            Assert.Equal(iExpectedWinnings, Program.iWinnings - iWinningsBefore);
            int[] iCountersAfter = Counters();
            // Every counter except the one named must stay unchanged, so a prize that bumps two
            // counters also fails.
            for (int x = 0; x < iCountersAfter.Length; x++)
                Assert.Equal(x == iCounter ? 1 : 0, iCountersAfter[x] - iCountersBefore[x]);
        }

        [Theory]
        [InlineData('a', new[] { 1, 2, 3, 3 }, new[] { 0, 0, 3, 3 })]
        [InlineData('a', new[] { 1, 1, 2, 2 }, new[] { 0, 0, 2, 2 })]
        [InlineData('a', new[] { 1, 1, 2, 3 }, new[] { 1, 1, 0, 0 })]
        [InlineData('a', new[] { 3, 3, 3, 3 }, new[] { 3, 3, 3, 0 })]
        [InlineData('c', new[] { 1, 1, 2, 2 }, new[] { 1, 1, 0, 0 })]
        [InlineData('c', new[] { 1, 2, 2, 3 }, new[] { 0, 2, 2, 0 })]
        [InlineData('c', new[] { 1, 2, 3, 3 }, new[] { 1, 0, 0, 0 })]
        [InlineData('s', new[] { 3, 3, 1, 1 }, new[] { 0, 0, 1, 1 })]
        [InlineData('s', new[] { 1, 3, 3, 3 }, new[] { 0, 3, 3, 3 })]
        [InlineData('s', new[] { 1, 2, 2, 3 }, new[] { 0, 2, 2, 0 })]
        [InlineData('s', new[] { 1, 2, 3, 3 }, new[] { 1, 0, 0, 0 })]
        [InlineData('s', new[] { 3, 3, 3, 3 }, new[] { 3, 3, 3, 0 })]
        public void RollDiceKeepsFacesByStyle(char cPlayStyle, int[] iGiven, int[] iExpectedKept)
        {
            // Each call rolls afresh, so it is repeated up to 200 times, each time on a new copy
            // of the faces because RollDice changes the array in place.
            for (int iTry = 0; iTry < 200; iTry++)
            {
                int[] iDice = (int[])iGiven.Clone();
                int iWinningsBefore = Program.iWinnings;
                int iResult = Program.RollDice(iDice, 0, 3, cPlayStyle);
                if (iResult == 2)
                {
                    Assert.Equal(-1, Program.iWinnings - iWinningsBefore);
                    // Dropped faces read 0. For example, style 'a' on {1,2,3,3} keeps {0,0,3,3},
                    // while 'c' on the same faces keeps only the 1.
                    Assert.Equal(iExpectedKept, iDice);
                    return;
                }
                // Only four Tarot can win here, on a fate of 6; a fate of 1 is a King of Dace.
                if (iResult == 1)
                    Assert.True(iGiven.All(iFace => iFace == 3));
                else
                    Assert.True(iResult == 3 && Program.iWinnings - iWinningsBefore == -2);
            }
            Assert.Fail("No call returned 2.");
        }

        [Fact]
        public void RollDicePastTheThirdRollIsAStandardLoss()
        {
            int iWinningsBefore = Program.iWinnings;
            // All-zero dice on roll number 4 must give a standard loss costing 1.
            Assert.Equal(2, Program.RollDice(new int[4], 0, 4, 'a'));
            Assert.Equal(-1, Program.iWinnings - iWinningsBefore);
        }

        [Fact]
        public void RoundOneCountTakesOnlyTheFirstRoll()
        {
            int iOneRoundWinsBefore = Program.iOneRoundWins;
            // Four Winds win on any fate but 1, so roll 1 ends as a win or a King of Dace.
            Program.RollDice(new[] { 1, 1, 1, 1 }, 0, 1, 'a');
            Assert.Equal(1, Program.iOneRoundWins - iOneRoundWinsBefore);

            // A call on roll 2 must leave the first-round count where the roll-1 call left it.
            Program.RollDice(new[] { 1, 1, 1, 1 }, 0, 2, 'a');
            Assert.Equal(1, Program.iOneRoundWins - iOneRoundWinsBefore);
        }
    }
}
