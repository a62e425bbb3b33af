/*
 * Evaluates an arithmetic expression held in a string by rewriting the string one operation at a
 * time: find an operator, cut out the numbers on either side, compute the result and splice its
 * text back in place of the operator and both operands. WorkOut drives the whole run: bracket
 * groups are reduced innermost first, then all multiplication and division left to right, then
 * addition and subtraction left to right, and the one number left is parsed. findStartPos and
 * FindEndPos locate the operand boundaries, SolveEquation does a single splice, and the Solve
 * loops choose which operator goes next. A '-' at the start or directly after another operator or
 * bracket is read as the sign of a number rather than as subtraction. Main only hands control to
 * RunApp in another class.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class Calculator
{
   public static double Add(double x, double y)
   {
      return x+y;
   }

   public static double Multiply(double x, double y)
   {
      return x*y;
   }

   public static double Divide(double x, double y)
   {
      return x/y;
   }

   public static double Subtract(double x, double y)
   {
      // The negative branch gives the same value as x-y: for x 5 and y -3 it adds 3, giving 8.
      if(y < 0)
      {
         return x+(y*-1);
      }
      return x-y;
   }
   /// <summary>
   /// Finds where the left operand of the operator at indexNum begins, scanning back from just
   /// before the operator for the nearest delimiter. Returns a one-element F# list of (position the
   /// splice starts from, operand text). Example "12+3*4" with indexNum 4: '+' is found at 2, so
   /// the text is "3" and the start is 3, leaving "12+" in place.
   /// </summary>
   public static FSharpList<Tuple<int, string>> findStartPos( int indexNum, string str, char[] delimChars)
   {
      // indexNum must be at least 1, as the backward search starts at indexNum-1.
      int startPos = str.LastIndexOfAny(delimChars, indexNum-1);
      if(startPos > -1)
      {
         // A delimiter at position 0 is either an opening bracket, which is left out of the text
         // but inside the splice so it is removed, or a leading sign that belongs to the number:
         // "-3*2" gives "-3" from 0.
         if(startPos == 0)
         {
            if(str[startPos] == '(')
            {
               string number = str.Substring(startPos+1, indexNum-(startPos+1));
               // Cons onto Empty builds a one-element list; SolveEquation reads it back with [0].
               var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(startPos,number),FSharpList<Tuple<int,string>>.Empty);
               return start;
            }
            else
            {
               string number = str.Substring(startPos, indexNum-startPos);
               var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(startPos,number),FSharpList<Tuple<int,string>>.Empty);
               return start;
            }
         }
         else
         {
            // A '-' preceded by an operator or bracket is a sign, so it stays in the text: for the
            // second '*' in "2*-3*4" this gives "-3" starting at 2. When the char before it is
            // '(', the splice starts at the bracket so it goes too.
            if(str[startPos].Equals('-') &&str[startPos-1].Equals('-')||str[startPos].Equals('-') &&str[startPos-1].Equals('+')||str[startPos].Equals('-') &&str[startPos-1].Equals('*')||str[startPos].Equals('-') &&str[startPos-1].Equals('/')||str[startPos].Equals('-') &&str[startPos-1].Equals('(')||str[startPos].Equals('-') &&str[startPos-1].Equals(')'))
            {
               string number = str.Substring(startPos,indexNum-startPos);
               if(str[startPos-1] == '(')
               {
                  var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(startPos-1,number),FSharpList<Tuple<int,string>>.Empty);
                  return start;
               }
               else
               {
                  var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(startPos,number),FSharpList<Tuple<int,string>>.Empty);
                  return start;
               }
            }
            else
            {
               // Otherwise the delimiter is an operator or bracket and the operand starts after
               // it; the splice keeps an operator but swallows an opening bracket.
               string number = str.Substring(startPos+1, indexNum-startPos-1);
               if(str[startPos] == '(')
               {
                  var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(startPos,number),FSharpList<Tuple<int,string>>.Empty);
                  return start;
               }
               else
               {
                  var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(startPos+1,number),FSharpList<Tuple<int,string>>.Empty);
                  return start;
               }
            }
         }
      }
      else
      {
         // No delimiter before the operator, so the operand runs from the start of the string.
         string number = str.Substring(0, indexNum);
         var start = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(0,number),FSharpList<Tuple<int,string>>.Empty);
         return start;
      }
   }

    /// <summary>
    /// Finds where the right operand of the operator at indexNum ends and returns (position the
    /// splice resumes from, operand text). The search starts two places after the operator so a
    /// sign right after it stays in the number: in "5--5" with indexNum 1 nothing is found from 3,
    /// giving text "-5" and end 4.
    /// </summary>
    public static FSharpList<Tuple<int, string>> FindEndPos(int indexNum, string str, char[] delimChars)
    {
      int endPos = str.IndexOfAny(delimChars, indexNum+2);
      if(endPos > -1)
      {
         string number = str.Substring(indexNum+1, endPos-(indexNum+1));
         // A closing bracket that ends the operand is consumed by resuming one place later.
         if(str[endPos] == ')')
         {
            var endN = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(endPos+1,number),FSharpList<Tuple<int,string>>.Empty);
            return endN;
         }
         else
         {
            var endN = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(endPos,number),FSharpList<Tuple<int,string>>.Empty);
            return endN;
         }
      }
      else
      {
         // No delimiter after the operator: the operand runs to the end, and resuming at Length
         // leaves an empty suffix.
         string number = str.Substring(indexNum+1);
         var endN = FSharpList<Tuple<int, string>>.Cons(new Tuple<int,string>(str.Length,number),FSharpList<Tuple<int,string>>.Empty);
         return endN;
      }
      
    }
      
   /// <summary>
   /// Parses both operand texts with the invariant culture and Float style, which accepts a leading
   /// sign, a decimal point and an exponent, then applies the operator. Any other char throws.
   /// </summary>
   public static double ApplyTotal(char c, string num1, string num2)
   {
      switch (c)
      {
         case '*':
            return Multiply(Double.Parse(num1,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture), Double.Parse(num2,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
         case'/':
            return Divide(Double.Parse(num1,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture), Double.Parse(num2,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
         case'+':
            return Add(Double.Parse(num1,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture), Double.Parse(num2,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
         case'-':
            return Subtract(Double.Parse(num1,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture), Double.Parse(num2,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
         default:
            throw new Exception("Unrecognised Symbol");
         
      }
   }

   /// <summary>
   /// Performs one operation: keeps the text before the left operand's start, appends the result,
   /// then the text from the right operand's end. Example "12+3*4" with '*' at 4: start (3,"3"),
   /// end (6,"4"), total 12, giving "12+12".
   /// </summary>
   public static string SolveEquation(int index, char c, string equation, Char[] delimChars)
   {
      var start = findStartPos(index, equation, delimChars);
      var s = start[0];
      var startPos = s.Item1;
      var startNumber = s.Item2;

      var end = FindEndPos(index, equation, delimChars);
      var e = end[0];
      var endNumber = e.Item2;
      var endPos = e.Item1;

      var total = ApplyTotal(c, startNumber, endNumber);
      string numString = equation.Substring(0, startPos);
      // The total is written with the invariant culture so that the later Double.Parse calls, also
      // invariant, read the decimal point back the same way. A very large or small total is written
      // out in full, as the sign of an exponent would be read as an operator.
      string totalString = total.ToString(System.Globalization.CultureInfo.InvariantCulture);
      numString = string.Concat(numString, totalString.Contains('E') ? total.ToString("F340", System.Globalization.CultureInfo.InvariantCulture) : totalString);
      numString = string.Concat(numString, equation.Substring(endPos));
      return numString;
   }

   /// <summary>
   /// Returns the first '-' that can be subtraction. A '-' at 0 is the sign of the first number, so
   /// the next '-' is returned instead: "-4-1" gives 2. A result of 0 means the only '-' is that
   /// leading sign ("-4"), and -1 means there is none.
   /// </summary>
   public static int ConfirmSubtractPosition(string equation)
   {
      int subtPosition = equation.IndexOf('-');
      if(subtPosition == 0)
      {
         var findOtherNegatives = equation.IndexOf('-',1);
         if(findOtherNegatives == -1)
         {
            //doesn't matter
            return 0;
         }
         else
         {
            return findOtherNegatives;
         }
      }
      else
      {
         return subtPosition;
      }
   }

   /// <summary>
   /// Returns the positions of the first '*' and '/' from startSearch, -1 for either one that is
   /// absent; unless endSearch is -1 the search stops before endSearch.
   /// </summary>
   public static Tuple<int, int> FindMultDivPositions(string str, int startSearch, int endSearch)
   {
      if(endSearch != -1)
      {
         int mult = str.IndexOf('*', startSearch, endSearch-startSearch);
         int div = str.IndexOf('/', startSearch, endSearch-startSearch);
         return new Tuple<int, int>(mult,div);
      }
      else
      {
         int mult = str.IndexOf('*', startSearch);
         int div = str.IndexOf('/', startSearch);
         return new Tuple<int, int>(mult,div);
      }
      
   }

   /// <summary>
   /// Evaluates multiplication and division left to right: each pass takes whichever of '*' and '/'
   /// comes first and splices in its result. With endSearch -1 it repeats until none is left;
   /// otherwise it returns after one operation. Example "8/2*3": '/' at 1 comes first, giving
   /// "4*3", then "12".
   /// </summary>
   public static string SolveMultDiv (string str, string delimChars, int startSearch, int endSearch)
   {
      while(true)
      {
         var num = FindMultDivPositions(str, startSearch, endSearch);
         var mult = num.Item1;
         var div = num.Item2;

         if(mult > 0 && div > 0 && mult < div)
         {
            string numString = SolveEquation(mult, '*', str, delimChars.ToCharArray());
            if(endSearch != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }
         }
         else if(div > 0 && mult > 0 && div < mult)
         {
            string numString = SolveEquation(div, '/', str, delimChars.ToCharArray());
            if(endSearch != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }       
         }
         else if(mult > 0 && div < 0)
         {
            string numString = SolveEquation(mult, '*', str, delimChars.ToCharArray());
            if(endSearch != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }   
         }
         else if(div > 0 && mult < 0)
         {
            string numString = SolveEquation(div, '/', str, delimChars.ToCharArray());
            if(endSearch != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }   
         }
         else
         {
            // Neither operator was found past position 0, so the text is done.
            break;
         }
      }
      return str;
   }

   /// <summary>
   /// Gives the positions of the first '+' and of a subtracting '-'. The bounded search starts the
   /// '-' scan two places later; the unbounded one uses ConfirmSubtractPosition, which scans from
   /// the start and ignores startSearch.
   /// </summary>
   public static Tuple<int, int> FindAddSubPositions(string str, int startSearch, int endSearch)
   {
      if(endSearch != -1)
      {
         int add = str.IndexOf('+', startSearch, endSearch-startSearch);
         int sub = str.IndexOf('-', startSearch+2, endSearch-(startSearch+2));
         return new Tuple<int, int>(add,sub);
      }
      else
      {
         int add = str.IndexOf('+', startSearch);
         int check = ConfirmSubtractPosition(str);
         return new Tuple<int, int>(add,check);
      }  
   }

   /// <summary>
   /// Same loop as SolveMultDiv for addition and subtraction, leftmost first. Example "10-4+1": '-'
   /// at 2 comes before '+' at 4, giving "6+1", then "7".
   /// </summary>
   public static string SolveAddSub(string str, string delimChars, int bracketStart, int bracketEnd)
   {
      while(true)
      {
         var num = FindAddSubPositions(str, bracketStart, bracketEnd);
         var add = num.Item1;
         var sub = num.Item2;
         
         if(add > 0 && sub > 0 && add < sub)
         {
            string numString = SolveEquation(add, '+', str, delimChars.ToCharArray());
            if(bracketEnd != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }           
         }
         else if(sub > 0 && add > 0 && sub < add)
         {
            string numString = SolveEquation(sub, '-', str, delimChars.ToCharArray());
            if(bracketEnd != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }   
         }
         else if(add > 0 && sub < 0)
         {
            string numString = SolveEquation(add, '+', str, delimChars.ToCharArray());
            if(bracketEnd != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }   
         }
         else if(add > 0 && sub == 0)
         {
            string numString = SolveEquation(add, '+', str, delimChars.ToCharArray());
            if(bracketEnd != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }   
         }
         else if(sub > 0 && add < 0)
         {
            string numString = SolveEquation(sub, '-', str, delimChars.ToCharArray());
            if(bracketEnd != -1) 
            {
               return numString;
            }
            else
            {
               str = numString;
               continue;
            }  
         }
         else
         {
            // No operator is left, or only a leading sign as in "-5", which is the answer.
            break;
         }
      }
      return str;
   }

   //if bracket sum contains multiple operators
   public static int CheckForOperators(string str, int count, int opCount)
   {
      // Counts operators from count to the end. Starting at 1 skips a leading sign and keeps
      // str[count-1] in range. Example "2*-3+1" counts 3, since a '-' after '*' is still counted.
      while(true)
      {
         if(count > str.Length -1)
         {
            return opCount;
         }
         else
         {
            if(str[count].Equals('+') || str[count].Equals('*') || str[count].Equals('/'))
            {
               count++;
               opCount++;
            }
            else if(str[count].Equals('-'))
            {
               // The second '-' of a pair is the sign of the number after it and is not counted as
               // a separate operator; the first one still is.
               if(!str[count-1].Equals('-'))
               {
                  count++;
                  opCount++;
               }
               else
               {
                  count++;
               }
            }
            else
            {
               count++;
            }
         }
      }
   }

   /// <summary>
   /// Each pass resolves every '*' and '/' past position 0 with one SolveMultDiv call, or else
   /// every '+' and '-' with SolveAddSub, and takes one off opCount. So opCount only limits the
   /// passes, and a count of 0 returns the text as it is, such as "-5" from "(-5)".
   /// </summary>
   public static string SolveInsideBrackets(string bracketSum, int opCount)
   {
      if(opCount >= 1)
      {
         while(opCount >= 1)
         {
            //multiplication & division should have the highest order of precedence
            if(bracketSum.IndexOf('*', 0) != -1 || bracketSum.IndexOf('/', 0) != -1)
            {
               bracketSum = SolveMultDiv(bracketSum, "*/-+", 0, -1);
               opCount = opCount - 1;
            }
            else if(bracketSum.IndexOf('+', 0) != -1 || bracketSum.IndexOf('-', 0) != - 1)
            {
               bracketSum = SolveAddSub(bracketSum, "-+*/", 0, -1);
               opCount = opCount - 1;
            }
            else
            {
               break;
            }
         }
         return bracketSum;
      }
      else
      {
         return bracketSum;
      }
   }

   /// <summary>
   /// The last '(' has no '(' after it, so the first ')' after it closes an innermost group. That
   /// group's content is solved and spliced back without its brackets, repeating until no '('
   /// remains: "2*(3+(4-1))" becomes "2*(3+3)" and then "2*6".
   /// </summary>
   public static string SolveBrackets(string str, string delimChars, int opsLeft)
   {
      while(true)
      {
         //find bracket position also index of closing bracket
         var startStr = str.LastIndexOf('(');
         if(startStr != -1)
         {
            //go to closing bracket position and substr the whole string within
            var endStr = str.IndexOf(')',startStr);
            // The content excludes both brackets, and the splice below drops them.
            var bracketStr = str.Substring(startStr+1, endStr-(startStr+1));
            int operatorsLeft = CheckForOperators(bracketStr,1,0);
            string bracketSum = SolveInsideBrackets(bracketStr,operatorsLeft);

            string strBeforeStrt = str.Substring(0,startStr);
            string made = strBeforeStrt + bracketSum;
            str = made + str.Substring(endStr+1);
         }
         else
         {
            break;
         }
      }
      
      return str;
   }
   /// <summary>
   /// Starting the searches at 1 keeps a leading sign of the first number from being taken as an
   /// operator. Example "5-(2-7)": the bracket gives "5--5", which the subtraction turns into "10".
   /// </summary>
   public static double WorkOut(string str)
   {
      var delimChars = "-+/*()";
      string sumBrackets = SolveBrackets(str, delimChars, 0);
      string sumMultDiv = SolveMultDiv(sumBrackets, delimChars, 1, -1); 
      string final = SolveAddSub(sumMultDiv, delimChars, 1, -1);
      // By now the text must be a single number, or this parse throws.
      return Double.Parse(final,System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
   }
}

/// <summary>
/// Holds only the entry point, which passes control to RunApp.
/// </summary>
public static class Program
{
   public static void Main()
   {
      // The one history list, shared by every menu session; the app starts in Decimal mode.
      Calculator_Assignment.BaseProgram.RunApp(0, false, new System.Collections.Generic.List<Tuple<string, string, string>>());
   }
}
