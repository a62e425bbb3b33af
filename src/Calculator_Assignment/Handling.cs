using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Calculator_Assignment
{
  public static partial class Handling {
  
       //Printing History
       public static void HandleHistory(List<Tuple<string, string, string>> historyList)
       {


           // Print notification to users screen of the current section
           Display.PrintMenus(Display.Menus.History);

           // The Screen width is significant as its used to generate formatted text
           int screenwidth = Console.BufferWidth; 

           // Displaying History
           Display.DisplayHistory(historyList, screenwidth); 

           // Printing Out the History executed
           historyList.ForEach(delegate(Tuple<string, string, string> item)
           {
               // Each entry prints using the same buffer width as the header, so the columns line
               // up.
               DisplayTask(item, screenwidth);
           });

           Console.WriteLine("\n\n");
           // The trailing comments count the lines this prompt and the cursor take up on screen.
           Display.DisplayInCenter("Press any button to return to menu"); //+ 1 Line
           Display.CenterCursor(); // + 1 line for cursor icon

           // This read only blocks until a key is pressed. The key itself is ignored.
           char pressToContinue = Console.ReadKey().KeyChar;

       }
       // End of History


       // Prints one entry with each value centred in its third of screenwidth, then a new line.
       // Each column is padded out to its full third, so the next column starts at a fixed offset.
       public static void DisplayTask(Tuple<string, string, string> item, int screenwidth)
       {
           string[] values = { item.Item1, item.Item2, item.Item3 };
           for (int index = 0; index < values.Length; index++)
           {
               int padding = ((screenwidth / 3) - values[index].Length) / 2;
               Display.CenterWord(values[index], padding);
               // The last column needs no remainder after it.
               if (index < values.Length - 1)
               {
                   Display.CenterWord("", (screenwidth / 3) - (padding + values[index].Length));
               }
           }
           Console.WriteLine("");
       }


       public static void WriteToFile(string path, string[] lines)
       {
           System.IO.File.WriteAllLines(path, lines);
       }


       //Saving History    
       public static void HandleSaving(List<Tuple<string, string, string>> historyList)
       {
           Console.Clear();
           Display.PrintMenus(Display.Menus.SavingFile);
           Display.DisplayInCenter("Please enter Path and Name of file");
           Display.DisplayInCenter("Default: \\OutPut.txt - if you dont specify a path the default is in Debug\\ ");
           Console.Write("\n\t\t\t\tPath: ");

           // Only spaces are trimmed. An empty or all-space path goes to the "No input" branch.
           string path = Console.ReadLine().Trim(' ');

           if(path.Length > 0)
           {
               // Check for valid file ends
               string filecheck = Validation.ValidateFileEnding(path, ".txt");

               // Printing screen to screen
               Display.PrintMenus(Display.Menus.SavingFile);

               // Generate a string from a list to save to a file
               string input = Conversion.ConvertListToString(historyList, 0, "");

               // Splitting the String to an array for writeToFile argumnent
               string[] arr = input.Split('|');

               //Filtering out blank entries as it will iterate through writing empty text on inappropriate Line
               string[] filter = Microsoft.FSharp.Collections.ArrayModule.Filter(FSharpFunc<string, bool>.FromConverter(x => x.Equals("") == false), arr);


               // Write the file on a task while the saving text is shown
               Task task1 = Task.Factory.StartNew(() => Handling.WriteToFile(filecheck, filter));
               // The saving animation runs on this thread while the write runs in the background,
               // so the two may overlap.
               Display.LoopSaveLoadText(Display.Menus.SavingFile, "Saving", 0, 6);


               // The outcome text prints once the write task finishes. It runs even when the write
               // faulted, because ContinueWith has no options, and then shows the error instead.
               var task2 = task1.ContinueWith(obj => {
                   // Print outcome of Task to user

                   Console.Clear();
                   Display.PrintMenus(Display.Menus.SavingFile);
                   Console.WriteLine("");
                   Display.DisplayInCenter(obj.IsFaulted ? "Error: " + obj.Exception.InnerException.Message : "Saved to " + filecheck);
                   Console.WriteLine("");
                   Display.DisplayLine();
                   Display.DisplayInCenter("Press any button to return to menu");
                   Console.WriteLine("");
                   Display.CenterCursor();
               });

               Task[] taskarray = { task2 };
               // task2 ends after the write task, so the caller moves on only once the outcome has
               // printed, and a failed write is shown rather than thrown.
               Task.WaitAll(taskarray);



           }
           else
           {
               Display.DisplayLine();
               Display.DisplayInCenter("No input was detected");
               Display.DisplayInCenter("Press any button to return to menu");
               Console.WriteLine("");
               Display.CenterCursor();
           }

       }
       // End of Saving


       //Loading a file from users path
       public static void HandleLoadFile(string path)
       {
           // A missing path only prints an error, and the caller still shows its return prompt.
           if (System.IO.File.Exists(path)) {

               //Grab all lines of the file provided the path is valid
               string[] lines = System.IO.File.ReadAllLines(path);
                      
               // Validate File if its external from program
               string[] temp = lines.Length > 0 ? Validation.ValidateList(lines, 0) : lines;

               // Wrapped as an F# function so the whole pipeline can be invoked as one unit on a
               // task. It returns null because Unit has no instance.
               FSharpFunc<Unit, Unit> taskBody = FSharpFunc<Unit, Unit>.FromConverter(_ =>
               {
                   //Trim all strings from lines
                   string[] cleanstringarray = Microsoft.FSharp.Collections.ArrayModule.Map(FSharpFunc<string, string>.FromConverter(s => Conversion.TrimString(s)), temp);


                   // Workout each line with Calculator and Store it in a new array
                   Microsoft.FSharp.Collections.FSharpList<double> answers = Microsoft.FSharp.Collections.ArrayModule.ToList(Microsoft.FSharp.Collections.ArrayModule.Map(FSharpFunc<string, double>.FromConverter(str => Calculator.WorkOut(str)), cleanstringarray));


                   // answers and cleanstringarray come from the same Map over temp, so their
                   // indices match.
                   for (int index = 0; index < answers.Length; index++)
                   {
                       // Filter Out The string stored at Index and its results
                       string onlystring = cleanstringarray[index];
                       string onlyanswer = answers[index].ToString();
                       int rounded = Conversion.Round(answers[index]);

                       // Each value is centred in its third of the buffer, under the headers,
                       // with a blank line after the row.
                       DisplayTask(new Tuple<string, string, string>(onlystring, onlyanswer, rounded.ToString()), Console.BufferWidth);
                       Console.WriteLine("");
                   }

                   // The loop prints directly to the console, so there is nothing to return.
                   return null;
               });

               Console.Clear();
               Display.PrintMenus(Display.Menus.LoadFile);
               Display.DisplayLoadingHeaders();

               // Invoke is given null as the Unit argument and does not use it.
               Task task = Task.Factory.StartNew(() => { taskBody.Invoke(null); });
               task.Wait();
               
           }
           else
           {
               Display.DisplayInCenter("Error: Path does not exist");
               Console.WriteLine("");
           }
       }
       //End of Loading File


       public static void HandleLoading()
       {
           Display.PrintMenus(Display.Menus.LoadFile);
           Display.DisplayInCenter("Please enter Path to file");
           Display.DisplayInCenter("Default: \\sums.txt or check complex sums type Complex.txt");
           Console.Write("\n\t\t\t\tPath: ");

           string input = Console.ReadLine().Trim(' ');

           // Loading bar text shown before the file is read
           Display.LoopSaveLoadText(Display.Menus.LoadFile, "Loading" ,0 ,7);


           // Send Path to Read File
           HandleLoadFile(input);


           // After File is Read display a message to indicate its been redirected to menu then set cursor characteristics
           Display.DisplayInCenter("Press any button to return to menu");
           // The prompt shows after both a successful load and a missing-path error.
           Display.CenterCursor();

           char pressToContinue = Console.ReadKey().KeyChar;
       }
       //End of Handling Loading


       // Handling The Main sum from Equation User Enters
       public static void HandleEquation(int c, List<Tuple<string, string,string >> historyList)
       {

           Display.PrintMenus(Display.Menus.EnterSum);
           string input = Conversion.AskForString(1);

           // Input of 2 characters or fewer is dropped silently, with no message, and control
           // returns to the menu.
           if (input.Length > 2)
           {

               //Validate firstCharacter is a number
               string firstCharCheck = Validation.ValidateSingleChar(input, 0);

               //Validate LastCharacter is a number
               string lastCharCheck = Validation.ValidateSingleChar(input, (input.Length - 1));

               //If First Character and Last Character are valid
               if (firstCharCheck.Equals("Valid") && lastCharCheck.Equals("Valid"))
               {

                   //Recorded Sum is the inputted string
                   string recordedsum = input;

                   //Recording Validation
                   string additionalValidation = Validation.ValidateString(input, 0);

                   if (additionalValidation.Equals("Valid"))
                   {
                       // Brackets are checked only after the character rules pass, so only one
                       // error is ever shown.
                       if (Validation.ValidateBrackets(input))
                       {

                           //Final Answer After working out sum in Calculator
                           double answer = Calculator.WorkOut(input);

                           //Printing answer to screen
                           Console.WriteLine("");
                           // Decimal mode (0) shows the rounded integer. Any other mode shows the
                           // raw double.
                           if (c == 0)
                           {
                               int FormattedRoundNum = Conversion.Round(answer);
                               Display.DisplayInCenter("The Total is " + FormattedRoundNum);
                           }
                           else
                           {
                               Display.DisplayInCenter("The Total is " + answer);
                           }


                           //FormatingLine
                           Display.DisplayLine();


                           //If session is not quit and noting saved add to list
                           if (Display.AllowToToggle(recordedsum, answer,Conversion.Round(answer), c))
                           {
                               // History stores the exact and rounded values as strings, in the
                               // same order as the file display: sum, exact, rounded.
                               historyList.Add(new Tuple<string, string, string>(recordedsum, answer.ToString(), Conversion.Round(answer) .ToString()));
                           }
                       }
                       else
                       {
                           Console.WriteLine("");
                           Display.DisplayInCenter("The Brackets Did Not Match!");
                           CommonFunctions.beep();
                           Display.DisplayLine(); //Line Formatting
                           char pressToContinue = Display.PressToContinue(); // Blocking until a key is pressed
                       }
                   }
                   else
                   {
                       Console.WriteLine("");
                       Display.DisplayInCenter(additionalValidation);
                       CommonFunctions.beep();
                       Display.DisplayLine(); // Line Formatting
                       char pressToContinue = Display.PressToContinue(); // Blocking until a key is pressed
                   }
               }
               else
               //If Error show error 
               {
                   Display.DisplayLine();
                   CommonFunctions.beep();

                   // Show the first validation message that failed
                   string showthis;
                   if (!firstCharCheck.Equals("Valid"))
                   {
                       showthis = firstCharCheck;
                   } 
                   else if (!lastCharCheck.Equals("Valid"))
                   {
                       showthis = lastCharCheck;
                   }
                   else
                   {
                       // This branch is unreachable, because the outer check guarantees at least
                       // one message is not "Valid".
                       showthis = "";
                   }

                   Display.DisplayInCenter(showthis);
                   char pressToContinue = Display.PressToContinue();
               }
           }
       }
       // End of Calculating Equation Handling

       }
}
