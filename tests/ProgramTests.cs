/*
 * Tests the built program from outside by running it as a separate process, as its users do. Run
 * writes the given text to a temporary file, feeds its path and then each answer on its own line
 * through standard input, and returns the program's full output and exit code. The facts then
 * assert on that text.
 */
using System;
using System.Diagnostics;
using IO = System.IO;
using Xunit;

namespace vallarex.Tests
{
    public class ProgramTests
    {
        //Writes the file, starts the built program as its users do and gives it the path and answers
        static (String Output, int ExitCode) Run(String fileText, params String[] answers)
        {
            // A fresh Guid name keeps tests that run at once from sharing one file.
            String path = IO.Path.Combine(IO.Path.GetTempPath(), Guid.NewGuid() + ".txt");
            IO.File.WriteAllText(path, fileText);
            ProcessStartInfo start = new ProcessStartInfo("dotnet", IO.Path.Combine(AppContext.BaseDirectory, "Program.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process program = Process.Start(start))
            {
                program.StandardInput.Write(path + "\n" + String.Join("\n", answers) + "\n");
                // Closing input lets the program reach end of input instead of waiting for answers
                // that never come.
                program.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // program while the test waits.
                String output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                IO.File.Delete(path);
                return (output, program.ExitCode);
            }
        }

        [Fact]
        public void SearchPrintsTheLinesHoldingTheTermAndTheirCount()
        {
            var (output, _) = Run("the cat sat\nno match here\ncat again\n", "cat", "n");

            Assert.Contains("the cat sat", output);
            Assert.Contains("cat again", output);
            Assert.DoesNotContain("no match here", output);
            Assert.Contains("Number of Positives for the string 'cat' : 2.", output);
        }

        [Fact]
        public void SearchAgainStartsFromTheFirstLineAndAnotherAnswerEnds()
        {
            // "y" asks for another search and "n" then ends the run, which must exit with 0.
            var (output, exitCode) = Run("first red\nblue\nred last\n", "red", "y", "first", "n");

            Assert.Contains("Number of Positives for the string 'red' : 2.", output);
            Assert.Contains("Number of Positives for the string 'first' : 1.", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void MatchingIsCaseSensitiveAndAnEmptyTermCountsEveryLine()
        {
            // The empty answer is the second search term; the file has four lines, one of them
            // blank, so all four count.
            var (output, _) = Run("Cat upper\ncat lower\n\nend\n", "cat", "y", "", "n");
            // Only the text before the first dashes belongs to the "cat" search.
            String firstSearch = output.Split("----------")[0];

            Assert.Contains("cat lower", firstSearch);
            // This is checked in the first search alone, since the empty-term search prints "Cat
            // upper" too.
            Assert.DoesNotContain("Cat upper", firstSearch);
            Assert.Contains("Number of Positives for the string 'cat' : 1.", output);
            Assert.Contains("Number of Positives for the string '' : 4.", output);
        }
    }
}
