using System;

namespace VideoOS.Tools.DBUpdateCmd
{
    /// <summary>
    /// Base of every command-line verb: keeps the parsed arguments and writes the verb's output to the console.
    /// </summary>
    internal abstract class Command : IDisposable
    {
        protected Arguments _arguments;

        protected Command(Arguments arguments)
        {
            _arguments = arguments;
        }

        public abstract void Run();

        /// <summary>
        /// The value at valueIndex of a String-style option, or null when the option was not given.
        /// </summary>
        protected string GetStringStyleOption(Options.ID optionID, int valueIndex)
        {
            Option option = _arguments.GetOption(optionID);
            return option != null && option.Values.Count > valueIndex ? option.Values[valueIndex] : null;
        }

        /// <summary>
        /// Splits text at the first separator: the part before it, and the remainder after it (empty when there is none).
        /// </summary>
        protected static void ParseString(string text, char separator, out string token, out string remaining)
        {
            int index = text.IndexOf(separator);
            if (index < 0)
            {
                token = text;
                remaining = string.Empty;
                return;
            }

            token = text.Substring(0, index);
            remaining = text.Substring(index + 1);
        }

        protected void WriteLine(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }

        protected void WriteSuccess(string format, params object[] args)
        {
            WriteColored(ConsoleColor.Green, format, args);
        }

        protected void WriteError(string format, params object[] args)
        {
            WriteColored(ConsoleColor.Red, format, args);
        }

        private static void WriteColored(ConsoleColor color, string format, object[] args)
        {
            ConsoleColor previous = Console.ForegroundColor;
            Console.ForegroundColor = color;
            Console.WriteLine(format, args);
            Console.ForegroundColor = previous;
        }

        public void Dispose()
        {
        }
    }
}
