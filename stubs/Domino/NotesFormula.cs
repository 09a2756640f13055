// Stand-in for the Notes client and Domino server (the Domino COM classes); not the real product.
// The part of the Notes formula language that selection formulas here use: optional SELECT and a
// trailing ";", @All, item names, text and number literals, & | ! = != < > <= >=, parentheses,
// @Contains, @IsAvailable, @IsUnavailable, @UpperCase, @TextToNumber, @TextToTime and @Date.
// A comparison holds where any pair of values does; anything else is a formula error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Domino
{
    internal class NotesFormula
    {
        private static readonly object[] TRUE = { 1.0 };
        private static readonly object[] FALSE = { 0.0 };
        private static readonly string[] COMPARISONS = { "=", "!=", "<", ">", "<=", ">=" };

        private readonly List<string> tokens;
        private readonly Func<NotesDocument, object[]> formula;
        private int position;

        /// <summary>Throws on a formula outside the subset; an empty one selects every document.</summary>
        public NotesFormula(string text)
        {
            tokens = Regex.Matches(text ?? "", "\"(?:[^\"\\\\]|\\\\.)*\"|\\d+(?:\\.\\d+)?|!=|<=|>=|@?[A-Za-z_$][\\w$]*|\\S")
                .Cast<Match>().Select(m => m.Value).ToList();
            if (tokens.Count == 0)
            {
                formula = d => TRUE;
                return;
            }
            if (Peek().Equals("SELECT", StringComparison.OrdinalIgnoreCase))
            {
                position++;
            }
            formula = Expression();
            if (Peek() == ";")
            {
                position++;
            }
            if (position < tokens.Count)
            {
                throw Error("unexpected " + tokens[position]);
            }
        }

        /// <summary>A document whose evaluation fails (a value of the wrong type) is not selected.</summary>
        public bool Selects(NotesDocument document)
        {
            try
            {
                return IsTrue(formula(document));
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException)
            {
                return false;
            }
        }

        public static bool Holds(string op, int order)
        {
            switch (op)
            {
                case "=": return order == 0;
                case "!=": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                default: return order >= 0;
            }
        }

        private string Peek()
        {
            return position < tokens.Count ? tokens[position] : "";
        }

        private string Next()
        {
            if (position >= tokens.Count)
            {
                throw Error("unexpected end");
            }
            return tokens[position++];
        }

        private void Expect(string token)
        {
            if (Next() != token)
            {
                throw Error("expected " + token);
            }
        }

        private static COMException Error(string message)
        {
            return new COMException("Notes error: Formula error: " + message);
        }

        private static bool IsTrue(object[] values)
        {
            return values.Length > 0 && values[0] is double && (double)values[0] != 0;
        }

        /// <summary>&amp; and | have one precedence and are read left to right.</summary>
        private Func<NotesDocument, object[]> Expression()
        {
            Func<NotesDocument, object[]> left = Unary();
            while (Peek() == "&" || Peek() == "|")
            {
                bool and = Next() == "&";
                Func<NotesDocument, object[]> first = left;
                Func<NotesDocument, object[]> second = Unary();
                left = and ? (Func<NotesDocument, object[]>)(d => IsTrue(first(d)) && IsTrue(second(d)) ? TRUE : FALSE)
                    : d => IsTrue(first(d)) || IsTrue(second(d)) ? TRUE : FALSE;
            }
            return left;
        }

        private Func<NotesDocument, object[]> Unary()
        {
            if (Peek() == "!")
            {
                position++;
                Func<NotesDocument, object[]> operand = Unary();
                return d => IsTrue(operand(d)) ? FALSE : TRUE;
            }
            Func<NotesDocument, object[]> left = Primary();
            if (!COMPARISONS.Contains(Peek()))
            {
                return left;
            }
            string op = Next();
            Func<NotesDocument, object[]> right = Primary();
            return d => left(d).Any(a => right(d).Any(b => Compare(a, op, b))) ? TRUE : FALSE;
        }

        private static bool Compare(object a, string op, object b)
        {
            // Values of different types just give false here, whereas the Notes formula language
            // reports an incorrect data type error for such a comparison.
            if (a.GetType() != b.GetType())
            {
                return false;
            }
            return Holds(op, a is string ? string.CompareOrdinal((string)a, (string)b) : ((IComparable)a).CompareTo(b));
        }

        private Func<NotesDocument, object[]> Primary()
        {
            string token = Next();
            if (token == "(")
            {
                Func<NotesDocument, object[]> inner = Expression();
                Expect(")");
                return inner;
            }
            if (token.StartsWith("\""))
            {
                object[] text = { Regex.Unescape(token.Substring(1, token.Length - 2)) };
                return d => text;
            }
            if (char.IsDigit(token[0]))
            {
                object[] number = { double.Parse(token, CultureInfo.InvariantCulture) };
                return d => number;
            }
            if (token[0] == '@')
            {
                return Function(token.Substring(1).ToLowerInvariant());
            }
            if (token[0] == '$' || token[0] == '_' || char.IsLetter(token[0]))
            {
                return d => (object[])d.GetItemValue(token);
            }
            throw Error("unexpected " + token);
        }

        private Func<NotesDocument, object[]> Function(string name)
        {
            if (name == "all")
            {
                return d => TRUE;
            }
            Expect("(");
            if (name == "isavailable" || name == "isunavailable")
            {
                string item = Next();
                Expect(")");
                bool available = name == "isavailable";
                return d => d.HasItem(item) == available ? TRUE : FALSE;
            }
            List<Func<NotesDocument, object[]>> args = new List<Func<NotesDocument, object[]>> { Expression() };
            while (Peek() == ";")
            {
                position++;
                args.Add(Expression());
            }
            Expect(")");
            Func<NotesDocument, object[]> arg = args[0];
            switch (name)
            {
                case "contains":
                    if (args.Count != 2)
                    {
                        throw Error("@Contains takes two arguments");
                    }
                    return d => arg(d).Any(a => args[1](d).Any(b => Convert.ToString(a).Contains(Convert.ToString(b)))) ? TRUE : FALSE;
                case "uppercase":
                    return d => arg(d).Select(v => (object)Convert.ToString(v).ToUpperInvariant()).ToArray();
                case "texttonumber":
                    return d => arg(d).Select(v => v is double ? v : double.Parse((string)v, CultureInfo.InvariantCulture)).ToArray();
                case "texttotime":
                    return d => arg(d).Select(v => v is DateTime ? v : DateTime.Parse((string)v, CultureInfo.CurrentCulture)).ToArray();
                // Only the first argument is used, so @Date(year; month; day) does not build a
                // date as it does in Notes; a date-time argument keeps its date part, and any
                // other value passes through unchanged.
                case "date":
                    return d => arg(d).Select(v => v is DateTime ? ((DateTime)v).Date : v).ToArray();
                default:
                    throw Error("@" + name + " is not supported");
            }
        }
    }
}
