/*
 * Gives the program one shared static helper that sounds the console beep.
 */
using System;

public static class CommonFunctions
{

  public static void beep()
  {
    Console.Beep();
  }
}
