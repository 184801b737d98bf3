using System;
using IO = System.IO;
using System.Threading;

namespace vallarex
{
    class Program
    {
        static void Main(string[] args)
        {
            String searchTerm = "";

            bool parsingDone = false;
            int searchCount = 0;
             
            //Get the filepath to be parsed, can be one liner
            Console.Write("Enter the '.txt' file's filepath: ");
            String filepath = Console.ReadLine();

            /*Begin parsing the text file.
             While the main program isn't closed, it
             will ask and parse the file.
             */
            while (!parsingDone)
            {
                searchCount = 0;
                // The file is reopened on every pass so each search starts from the first line. A
                // missing path throws here and ends the program.
                IO.FileStream fs = new IO.FileStream(filepath, IO.FileMode.Open, IO.FileAccess.Read);
                IO.StreamReader sr = new IO.StreamReader(fs);
                    
                //Prompt for Search Term                
                Console.Write("Enter Search Term: ");
                Console.ForegroundColor = ConsoleColor.Green;
                searchTerm = Console.ReadLine();
                Console.ResetColor();

                try
                {
                    //Read line by line, print every line holding the term
                    String line = sr.ReadLine();
                    while (line != null)
                    {
                        // Matching is ordinal and case-sensitive. An empty term matches every
                        // line, with index 0.
                        if (line.Contains(searchTerm))
                        {
                            int index = line.IndexOf(searchTerm);
                            Console.Write(line);
                            if (index != -1)
                            {
                                //Overwrite the found term in color
                                int row = Console.CursorTop;
                                // Moves back to where the term stands on the screen, also when the
                                // line wrapped, so it is redrawn in green over the plain copy just
                                // written; the line ended on the row of its last character. A term
                                // above the window's top is not redrawn. The width reads 0 when
                                // output is piped with no terminal type.
                                int width = Math.Max(1, Console.BufferWidth);
                                int termRow = row - (line.Length - 1) / width + index / width;
                                if (termRow >= 0)
                                {
                                    Console.SetCursorPosition(index % width, termRow);
                                    Console.ForegroundColor = ConsoleColor.Green;
                                    Console.Write(searchTerm);
                                    Console.ResetColor();
                                }
                                // Back to the row where the line ended, then a newline that scrolls.
                                // Sets the cursor to the start of the next row, since the line
                                // itself was written without a newline.
                                Console.SetCursorPosition(0, row);
                                Console.WriteLine();
                            }
                            searchCount++;
                            Thread.Sleep(5);
                        }
                        line = sr.ReadLine();
                    }
                }
                finally
                { 
                    sr.Close();
                    fs.Close();
                }

                // Feedback for the user
                Console.Write($"----------\nNumber of Positives for the string '");
                Console.ForegroundColor = ConsoleColor.Green;                
                Console.Write("{0}", searchTerm);
                Console.ResetColor();
                Console.Write("' : {0}.\n", searchCount);

                //After done parsing
                Console.WriteLine("Do you want to search the doc for antoher term? (Y/N)");
                String doAgain = Console.ReadLine();
                // Anything other than "y" or "Y" ends the loop. If input has closed, ReadLine
                // returns null, which ends it too.
                if (doAgain?.ToUpper() != "Y") { parsingDone = true; }
            }

        }
    }
}
