/*
 * Checks typed equations and menu choices and normalises file paths and loaded lines.
 * ValidateString scans character by character and returns "Valid" or a message for the first
 * problem; ValidateBrackets compares totals from CountBrackets.
 */
using System;

public static class Validation
{

  public static bool ValidateMenuOption(string option)
  {
    // Only the first letter counts, and it must be one the menu offers.
    return option.Length > 0 && "ahsltq".IndexOf(option[0]) != -1;
  }

  public static bool ValidateBrackets(string str)
  {
    // Only totals are compared, so "(1+2" fails with 1 against 0 while ")1(" passes.
    return CountBrackets(str, '(', 0, 0) == CountBrackets(str, ')', 0, 0);
  }

  /// <summary>
  /// Looks only at the character at count: '(' fails at the end, ')' at the start, and '+', '*' or
  /// '/' get the first-position message at index 0 and the last-position one elsewhere.
  /// </summary>
  public static string ValidateSingleChar(string str, int count)
  {
    char c = str[count];

    switch (c)
    {
      case '(':
        if (count == str.Length - 1)
          return " The last character is not valid";
        else
          return "Valid";

      case ')':
        if (count == 0)
          return " The first character is not valid";
        else
          return "Valid";

      case '+' or '*':
        if (count == 0)
          return " The first character is not valid";
        else
          return " The last character is not valid";

      case '/':
        if (count == 0)
          return " The first character is not valid";
        else
          return " The last character is not valid";
      default:
        return "Valid";
    }
  }

  public static string ValidateString(string str, int count)
  {

    while (true)
    {
      // Reaching the end means every character was a digit, bracket, '+', '-', '*', '/' or '.'.
      if (count > str.Length - 1)
      {
        return "Valid";

      }
      char c = str[count];

      switch (c)
      {
        //Brackets need to be wrapped around a sum
        case '(' when str.Length > count + 1 && str[count + 1] == ')': return "Brackets and no sum!";

        //Check if nothing else before each valid character
        case '(' or ')' or '+' or '-' or '*' or '.': count++; continue;

        //Checks if divided by 0
        case '/' when str.Length > count + 1 && str[count + 1] == '0':
          // A '/' followed by "0." passes, so "4/0.5" is allowed while "4/0" and "4/05" are
          // rejected.
          if (str.Length > count + 2 && str[count + 2] == '.')
          {
            count++;
            continue;
          }
          return "You can't divide by 0";

        case '/': count++; continue;

        case '0' or '1' or '2' or '3' or '4' or '5' or '6' or '7' or '8' or '9':
          count++;
          continue;
        case var someVal: return $"{someVal} is not allowed";
      }
    }
  }

  public static int CountBrackets(string str, char c, int count, int minBrackNum)
  {

    while (true)
    {
      if (count > str.Length - 1)
      {

        return minBrackNum;
      }
      else if (str[count] == c)
        (count, minBrackNum) = (count + 1, minBrackNum + 1);

      else
        count++;

    }


  }

  public static string ValidateFileEnding(string path, string chars)
  {

    // Any path containing chars anywhere is left unchanged, not just one ending in it.
    if (!path.Contains(chars))
    {
      return path + chars;
    }
    return path;

  }

  public static string[] ValidateList(string[] list, int count)
  {

    while (true)
    {
      if (count > list.Length - 1)
      {

        return list;
      }
      // Lines naming Equation are cut down and passed; empty lines are removed without advancing
      // count, so the element now at that index is checked next; other lines are skipped.
      if (list[count].Contains("Equation"))
      {
        int start = list[count].IndexOf(':');
        int end = list[count].IndexOf('T', start + 1);

        // Keeps the text between the first ':' and the next 'T', so "Equation: 1+2 Total: 3"
        // becomes " 1+2 ".
        list[count] = list[count].Substring(start + 1, end - (start + 1));

        count++;
      }
      else if (list[count].Equals("")) list = Array.FindAll(list, x => !x.Equals(""));
      else
        count++;
    }
  }
}
