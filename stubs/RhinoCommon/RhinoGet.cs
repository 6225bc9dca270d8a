// Stand-in for Rhino's SDK (RhinoCommon): prompts on Rhino's command line.
using System;

using Rhino.Commands;

namespace Rhino.Input
{
    public static class RhinoGet
    {
        public static Result GetNumber(string prompt, bool acceptNothing, ref double outputNumber)
        {
            string text = Ask(prompt, acceptNothing, outputNumber, t => double.TryParse(t, out _));
            if (text == null) return Result.Cancel;
            if (text.Length > 0) outputNumber = double.Parse(text);
            return Result.Success;
        }

        public static Result GetInteger(string prompt, bool acceptNothing, ref int outputNumber, int lowerLimit, int upperLimit)
        {
            string text = Ask(prompt, acceptNothing, outputNumber, t => int.TryParse(t, out var n) && n >= lowerLimit && n <= upperLimit);
            if (text == null) return Result.Cancel;
            if (text.Length > 0) outputNumber = int.Parse(text);
            return Result.Success;
        }

        /// <summary>
        /// Asks until a line is accepted: "" where an empty line keeps the current value, null at the
        /// end of input.
        /// </summary>
        static string Ask(string prompt, bool acceptNothing, object current, Func<string, bool> accept)
        {
            string line;
            do
            {
                RhinoApp.WriteLine(prompt + " <" + current + ">");
                line = RhinoApp.CommandLine.ReadLine()?.Trim();
            }
            while (line != null && !(line.Length == 0 ? acceptNothing : accept(line)));
            return line;
        }
    }
}
