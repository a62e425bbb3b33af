/*
 * Draws the calculator's console screens: centred text, dash rules, the main menu, history
 * headers, title animations and the result view. CenterWord writes leading spaces before text, and
 * most methods derive that padding from BufferWidth. PrintMenus clears the screen and draws the
 * header for one Menus value; the animations and result view call it on every redraw.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using static System.Console;

public static partial class Display
{
  public enum Menus { StartDecimal, StartFloat, EnterSum, History, LoadFile, SavingFile }

  public static void CenterWord(string str, int spacing)
  {
    // The loop is inclusive, so spacing + 1 spaces are written; a negative spacing writes none.
    for (int i = 0; i <= spacing; i++)
    {
      Write(" ");
    }
    Write(str);
  }



  public static void DisplayInCenter(string str)
  {
    // With a buffer 80 wide, "History" gets (80 - 7) / 2 = 36, so 37 spaces precede it.
    CenterWord(str, (BufferWidth - str.Length) / 2);
    Write("\n");
  }

  public static void DisplayLine()
  {
    WriteLine(new string('-', BufferWidth));
  }

  public static void CenterCursor()
  {
    // What the user types next appears from the middle of the line.
    CenterWord("", BufferWidth / 2);
  }

  public static void DisplayTemplate(string title)
  {
    DisplayLine();
    DisplayInCenter(title);
    DisplayLine();
  }

  public static void DisplayLoadingHeaders()
  {
    // The titles are laid in thirds of the buffer, as each loaded line is.
    Calculator_Assignment.Handling.DisplayTask(new Tuple<string, string, string>("Equation", "Total as Float", "Total as Integer"), BufferWidth);
    Write("\n");
  }

  public static void DisplayHistory(List<Tuple<string, string, string>> historyList, int screenWidth)
  {


    // An empty list prints only a centred message, with no trailing newline.
    if (historyList.Count == 0) { string str1 = "No History!!!"; int toSpacing = (screenWidth - str1.Length) / 2; CenterWord(str1, toSpacing); }

    //first row of titles
    else
    {
      // Each title is centred in a third of screenWidth and align pads out the rest of that third;
      // with width 90, "Equation" gets (30 - 8) / 2 = 11 and align 30 - 19 = 11.
      string str = "Equation"; int equalSpacing = (screenWidth / 3 - str.Length) / 2; CenterWord(str, equalSpacing);

      int align = screenWidth / 3 - (equalSpacing + str.Length); CenterWord("", align);

      string strf = "Total as Float"; int floatSpacing = (screenWidth / 3 - strf.Length) / 2; CenterWord(strf, floatSpacing);

      int align1 = screenWidth / 3 - (floatSpacing + strf.Length); CenterWord("", align1);

      string straInt = "Total as Integer"; int intSpacing = (screenWidth / 3 - straInt.Length) / 2; CenterWord(straInt, intSpacing);
      Write("\n");
      // The tilde row, in dark cyan, reuses the paddings computed for the titles; the colour is
      // then set to cyan for later output.
      ForegroundColor = ConsoleColor.DarkCyan;

      //second row of underscores
      CenterWord("~~~~~~~~", equalSpacing);
      CenterWord("", align);
      CenterWord($" ~~~~~~~~~~~~~~", intSpacing);
      CenterWord("", align1);
      CenterWord($"~~~~~~~~~~~~~~~~", intSpacing);


      ForegroundColor = ConsoleColor.Cyan;
      Write("\n");
    }



  }



  public static void PrintMainMenu(int toggle)
  {

    List<string> menu = new List<string>();
    menu.Add("Please Choose an Option");
    menu.Add("(A)Enter Equation");
    menu.Add("(H)Display History");
    menu.Add("(S)Save History to File");
    menu.Add("(L)Load Equation File");
    menu.Add("(Q)Quit");
    menu.Add("Settings");
    // toggle 0 labels the display Decimal, any other value Float.
    if (toggle == 0)
      menu.Add("(T) Toggle Display = Decimal");
    else
      menu.Add("(T) Toggle Display = Float");
    menu.Add("Enter Choice: ");

    DisplayLine();



    foreach (var item in menu)
    {
      int startPos = ((BufferWidth - item.Length) / 2);
      CenterWord(item, startPos);
      // The prompt gets no newline, so the reply is typed on the same line.
      if (item.Equals("Enter Choice: "))
        continue;

      Write("\n");
      // Dash rules follow the heading, Quit and the toggle line, splitting the menu into sections;
      // other entries get a blank line after.
      if (item.Equals("Please Choose an Option") || item.Equals("(Q)Quit") || item.Equals("(T) Toggle Display = Decimal") || item.Equals("(T) Toggle Display = Float"))
        DisplayLine();
      else if (item.Equals("Enter Choice: "))
        continue;
      else
        Write("\n\n");

    }


  }

  public static void PrintMenus(Menus menuType)
  {


    Clear();

    switch (menuType)
    {
      case (Menus.StartDecimal):
        PrintMainMenu(0);

        break;

      case (Menus.StartFloat):
        PrintMainMenu(1);
        break;
      case (Menus.EnterSum):
        DisplayLine();
        DisplayInCenter("Enter Equation");
        DisplayLine();
        break;

      case (Menus.History):
        DisplayTemplate("History");
        break;

      case (Menus.LoadFile):
        DisplayTemplate("Load File");
        break;
      case (Menus.SavingFile):
        Write("\n");
        Clear();
        DisplayTemplate("Save To File");

        break;
    }



  }

  /// <summary>
  /// Shows str growing by one character per 200 ms pass under the menu header, redrawing the whole
  /// screen each time, and returns true once count exceeds max; a max above str.Length makes
  /// Substring throw.
  /// </summary>
  public static bool LoopSaveLoadText(Menus menu, string str, int count, int max)
  {

    while (true)
    {
      if (count > max)
      {

        return true;
      }
      Clear();
      PrintMenus(menu);
      Write("\n");
      DisplayInCenter(str.Substring(0, count));
      Thread.Sleep(200);
      count++;

    }


  }

  /// <summary>
  /// Same reveal as LoopSaveLoadText, with ten blank lines in place of a header.
  /// </summary>
  public static bool LoopText(string str, int count, int max)
  {

    while (true)
    {
      if (count > max)
      {

        return true;
      }
      Clear();
      Write("\n\n\n\n\n\n\n\n\n\n");
      DisplayInCenter(str.Substring(0, count));
      Thread.Sleep(200);
      count++;

    }

  }

  public static char PressToContinue()
  {
    Write("\n\n");
    DisplayInCenter("Press any button to return to menu");
    CenterCursor();

    return ReadKey().KeyChar;
  }

  /// <summary>
  /// Redraws the result until an entry starts with Q or q; toggle 0 shows the integer total, any
  /// other value the float. The only exit returns true.
  /// </summary>
  public static bool AllowToToggle(string origEquation, double ansFloat, int ansInt, int toggle)
  {

    while (true)
    {
      Clear();
      PrintMenus(Menus.EnterSum);

      DisplayInCenter($"Equation : {origEquation}");
      Write("\n");

      if (toggle == 0)
      {
        DisplayInCenter($"Total = {ansInt}");

        DisplayLine();
        DisplayInCenter($"(T) Toggle to Float");

      }
      else
      {
        DisplayInCenter($"Total = {ansFloat}");
        DisplayLine();
        DisplayInCenter($"(T) Toggle to Demical");
      }

      DisplayInCenter($"(Q) Quit to menu");
      DisplayLine();
      DisplayInCenter("Please choose an option");
      CenterCursor();
      string input = ReadLine();
      // An empty line starts with neither letter, so it flips the display as any other input does.
      if (input.StartsWith('T') || input.StartsWith('t'))
      {
        if (toggle == 0)
          toggle = 1;
        else
          toggle = 0;
        continue;
      }
      else if (input.StartsWith('Q') || input.StartsWith('q'))
      {
        return true;
      }
      else
      {
        if (toggle == 0)
          toggle = 1;
        else
          toggle = 0;
        continue;
      }

    }
  }
}
