using System;
using System.Collections.Generic;
using System.IO;
using Calculator_Assignment;
using Xunit;

// The tests swap the console's input and output, so they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CalculatorTests
{
  // Feeds input to the console, runs the job, and returns what it printed.
  static string Run(string input, Action job)
  {
    var output = new StringWriter();
    Console.SetIn(new StringReader(input));
    Console.SetOut(output);
    try { job(); }
    finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
    return output.ToString();
  }

  static List<Tuple<string, string, string>> History(params string[] sums)
  {
    var history = new List<Tuple<string, string, string>>();
    foreach (var sum in sums)
    {
      double total = Calculator.WorkOut(sum);
      history.Add(Tuple.Create(sum, total.ToString(), Conversion.Round(total).ToString()));
    }
    return history;
  }

  [Fact]
  public void EnterEquationAddsItsTotalToHistory()
  {
    var history = new List<Tuple<string, string, string>>();
    // An empty line at the toggle prompt flips the total like any other input.
    string shown = Run("8/3\n\nq\n", () => Handling.HandleEquation(0, history));
    Assert.Contains("The Total is 3", shown);
    Assert.Contains("Total = 2.6666666666666665", shown);
    Assert.Equal(new[] { Tuple.Create("8/3", "2.6666666666666665", "3") }, history);
  }

  [Fact]
  public void HistoryShowsEachEntrysThreeColumns()
  {
    // The closing "press any button" read finds no key to read here.
    string shown = Run("", () => Record.Exception(() => Handling.HandleHistory(History("10/4"))));
    Assert.Contains("Total as Float", shown);
    Assert.Matches(@"10/4\s*2\.5\s*3", shown);
  }

  [Fact]
  public void SavingWritesHistoryToTheTextFile()
  {
    string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    Run(path + "\n", () => Handling.HandleSaving(History("2+3*4", "10/4")));
    Assert.Equal(new[] { "Equation: 2+3*4 Total: 14 Int: 14", "Equation: 10/4 Total: 2.5 Int: 3" }, File.ReadAllLines(path + ".txt"));
    File.Delete(path + ".txt");
    // A folder that does not exist is reported, not shown as saved, and does not end the program.
    string shown = Run(Path.Combine(path, "OutPut") + "\n", () => Handling.HandleSaving(History("7-9")));
    Assert.Contains("Error: ", shown);
    Assert.DoesNotContain("Saved to", shown);
  }

  [Fact]
  public void LoadingShowsEachTotalOfASavedHistoryAndOfPlainSums()
  {
    string saved = Path.GetTempFileName();
    File.WriteAllLines(saved, new[] { "Equation: 2+3*4 Total: 14 Int: 14", "", "Equation: 7-9 Total: -2 Int: -2" });
    Assert.Matches(@"2\+3\*4\s*14\s*14[\s\S]*7-9\s*-2\s*-2", Run("", () => Handling.HandleLoadFile(saved)));
    string sums = Path.Combine(AppContext.BaseDirectory, "sums.txt");
    Assert.Matches(@"10/4\s*2\.5\s*3[\s\S]*100/8\s*12\.5\s*13", Run("", () => Handling.HandleLoadFile(sums)));
    File.Delete(saved);
    Assert.Contains("Error: Path does not exist", Run("", () => Handling.HandleLoadFile(saved)));
  }

  [Fact]
  public void QuitAfterToggleEndsTheProgram()
  {
    // A further read would find no line left and throw.
    string shown = Run("t\nq\n", () => BaseProgram.RunApp(0, false, new List<Tuple<string, string, string>>()));
    Assert.Contains("(T) Toggle Display = Float", shown);
  }

  [Theory]
  [InlineData("2+3*4", 14)]
  [InlineData("10/4-8/2*3", -9.5)]
  [InlineData("(2+3)*(4-1)/5", 3)]
  [InlineData("2*(3+(4-1))", 12)]
  [InlineData("-2*-3+1.5", 7.5)]
  [InlineData("7-9", -2)]
  [InlineData("(5--3)*2", 16)]
  [InlineData("1/100000*3", 0.00003)]
  public void WorkOutKeepsPrecedenceBracketsAndSigns(string sum, double total)
  {
    Assert.Equal(total, Calculator.WorkOut(sum), 10);
  }

  [Fact]
  public void ValidationNamesEachFault()
  {
    Assert.Equal(" The first character is not valid", Validation.ValidateSingleChar("*2+3", 0));
    Assert.Equal(" The last character is not valid", Validation.ValidateSingleChar("2+3/", 3));
    Assert.Equal("x is not allowed", Validation.ValidateString("2x3", 0));
    Assert.Equal("You can't divide by 0", Validation.ValidateString("8/0+1", 0));
    Assert.Equal("Valid", Validation.ValidateString("8/0.5", 0));
    // A last '/' or '(' is ValidateSingleChar's to report, as a last '*' is.
    Assert.Equal("Valid", Validation.ValidateString("8/", 0));
    Assert.Equal("Valid", Validation.ValidateString("2*(", 0));
    Assert.Equal("Brackets and no sum!", Validation.ValidateString("2*()+1", 0));
    Assert.False(Validation.ValidateBrackets("(1+2"));
    Assert.True(Validation.ValidateBrackets("(1+(2))"));
    Assert.False(Validation.ValidateMenuOption(""));
    Assert.False(Validation.ValidateMenuOption("x"));
    Assert.True(Validation.ValidateMenuOption("quit"));
  }
}
