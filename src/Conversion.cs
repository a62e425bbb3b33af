/*
 * Rounds totals, flattens history tuples into one string and removes spaces from text, whether
 * passed in or typed at the prompt.
 */
using System;
using System.Collections.Generic;
using static System.Console;

public static class Conversion
{

  public static int Round(double x)
  {
    // Halves round up, away from zero, so 2.5 shows as 3.
    return (int)Math.Round(x, MidpointRounding.AwayFromZero);
  }


  /// <summary>
  /// Appends each tuple from index count onward as labelled fields closed by '|'; a count past the
  /// end returns str unchanged.
  /// </summary>
  public static string ConvertListToString(List<Tuple<string, string, string>> l, int count, string str)
  {

    while (true)
    {
      if (count > l.Count - 1)
      {
        return str;
      }

      Tuple<string, string, string> t = l[count];
      string eq = "Equation: " + t.Item1;
      string tot = "Total: " + t.Item2;
      string toti = "Int: " + t.Item3;
      (count, str) = (count + 1, str + eq + " " + tot + " " + toti + "|");

    }

  }

  public static string TrimString(string str)
  {


    string[] words = str.Split(' ');



    // Dropping every space means "1 + 2" becomes "1+2".
    return String.Concat(words);
  }
  public static string AskForString<T>(T x)
  {

    Write("\t\t\tPlease Enter Sum: ");

    string[] words = ReadLine().Split(' ');

    return String.Concat(words);
  }
}
