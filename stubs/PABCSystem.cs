// Stands in for PascalABC.NET's PABCSystem module: reading standard input as its Read and Readln do, and the maths and waiting that balls calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace PABCSystem
{
    /// <summary>
    /// Reads standard input one character ahead: Read takes a whitespace-separated word for numbers
    /// or the rest of the line for strings, and Readln skips past the next newline.
    /// </summary>
    public static class PABCSystem
    {
        public static Dictionary<string, object> __CONFIG__ = new Dictionary<string, object>();
        static int next = -2; // the character looked at and not yet taken; -2 when there is none

        public static void __InitModule__()
        {
        }

        public static void __FinalizeModule__()
        {
            Console.Out.Flush();
        }

        static int Peek()
        {
            if (next == -2) next = Console.In.Read();
            return next;
        }

        static char Take()
        {
            var c = (char)Peek();
            next = -2;
            return c;
        }

        static string Word()
        {
            while (Peek() >= 0 && char.IsWhiteSpace((char)Peek())) Take();
            var word = new StringBuilder();
            while (Peek() >= 0 && !char.IsWhiteSpace((char)Peek())) word.Append(Take());
            return word.ToString();
        }

        public static void Read(ref int x)
        {
            x = int.Parse(Word(), CultureInfo.InvariantCulture);
        }

        public static void Read(ref double x)
        {
            x = double.Parse(Word(), CultureInfo.InvariantCulture);
        }

        public static void Read(ref string s)
        {
            var line = new StringBuilder();
            while (Peek() >= 0 && Peek() != '\n' && Peek() != '\r') line.Append(Take());
            s = line.ToString();
        }

        public static void Readln()
        {
            while (Peek() >= 0 && Take() != '\n') ;
        }

        public static void Sleep(int ms)
        {
            Thread.Sleep(ms);
        }

        public static double Sin(double x)
        {
            return Math.Sin(x);
        }

        public static double Cos(double x)
        {
            return Math.Cos(x);
        }

        public static int Round(double x)
        {
            return (int)Math.Round(x, MidpointRounding.AwayFromZero);
        }
    }
}
