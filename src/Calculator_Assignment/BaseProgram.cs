using System;
using System.Collections.Generic;

namespace Calculator_Assignment
{
    /// <summary>
    /// Entry loop for the menu. Every menu pass ends by calling RunApp again and then returning, so
    /// each action adds a stack frame that is only released when the user quits.
    /// </summary>
    public static class BaseProgram
    {
        /// <summary>
        /// c selects the mode: 0 is decimal, 1 is float, and any other value falls back to decimal.
        /// historyList is shared by every nested call, so history survives mode switches.
        /// </summary>
        public static void RunApp(int c, bool quit, List<Tuple<string, string, string>> historyList)
        {
            while (quit != true)
            {
                if (c == 0)
                {
                    Display.PrintMenus(Display.Menus.StartDecimal);
                }
                else if (c == 1)
                {
                    Display.PrintMenus(Display.Menus.StartFloat);
                }
                else
                {
                    // Default change to Decimal Maths IF input is not detected for Type of maths(Decimal || Float)
                    RunApp(0, false, historyList);
                }


                // ToLower makes the option letters case-insensitive. Only the first character is
                // checked after validation.
                string option = Console.ReadLine().ToLower();

                if (Validation.ValidateMenuOption(option))
                {
                    char optionChar = option[0];
                    if (optionChar.Equals('a'))
                    {
                        // Each handler runs on a pool thread but Wait blocks here, so the menu
                        // never redraws while a handler still owns the console.
                        System.Threading.Tasks.Task.Factory.StartNew(
                            () => Handling.HandleEquation(c, historyList)).Wait(); //EquationHandlingFunction

                    }
                    else if (optionChar.Equals('h'))
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(
                           () => Handling.HandleHistory(historyList)).Wait(); //HistoryHandlingFunction
                    }
                    else if (optionChar.Equals('l'))
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(
                           () => Handling.HandleLoading()).Wait(); //LoadListFunction
                    }
                    else if (optionChar.Equals('s'))
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(
                        () => Handling.HandleSaving(historyList)).Wait();
                        // Saving leaves a pending "press any button" prompt, and this read
                        // consumes that keypress so it is not taken as the next menu option.
                        Console.ReadLine(); //Read to ignore input taken after being redirected
                    }
                    else if (optionChar.Equals('t'))
                    {
                        // Toggle flips 0 to 1 and 1 to 0. Any other value resets to decimal.
                        if (c == 0)
                        {
                            RunApp(1, false, historyList);
                        }
                        else if (c == 1)
                        {
                            RunApp(0, false, historyList);
                        }
                        else
                        {
                            RunApp(0, false, historyList);
                        }
                    }
                    else if (optionChar.Equals('q'))
                    {
                        // Passing quit as true skips the loop in the new frame, so that frame only
                        // beeps and returns.
                        RunApp(c, true, historyList);
                    }
                    else
                    {
                        RunApp(c, false, historyList); //Restart App on same conditions
                    }

                    // Quit and toggle already ran their session through their own frame, so this
                    // frame returns once it ends. Every other option re-enters the menu in the same
                    // mode.
                    if (optionChar.Equals('q') != true && optionChar.Equals('t') != true)
                    {
                        if (c == 0)
                        {
                            RunApp(0, false, historyList);
                        }
                        else if (c == 1)
                        {
                            RunApp(1, false, historyList);
                        }
                        else
                        {
                            RunApp(0, false, historyList);
                        }
                    }

                    // Without this return, this frame would loop again after the nested session
                    // ends and show the menu a second time.
                    return; // Once App has been Loaded again exit
                }
                else
                {
                    // An invalid option always drops back to decimal mode, even when the session
                    // was in float mode.
                    RunApp(0, false, historyList); //Restart App in Decimal mode
                    return;
                }
            }

            // This line is reached only in a frame that was started with quit set to true.
            CommonFunctions.beep(); // Beep on Loop Ending
        }
    }
}
