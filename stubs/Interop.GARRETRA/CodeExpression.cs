// Stands in for the expression evaluator of the GARRETRA code server (DATA step assignments and IF conditions).
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Interop.GARRETRA
{
	/// <summary>
	/// Values are double (NaN is a missing value) or string. Operators: ** * / + - || comparisons
	/// (= ^= ~= ne eq &lt; &gt; &lt;= &gt;= lt gt le ge in) and or not, and a few functions.
	/// </summary>
	public class CodeExpression
	{
		private ArrayList tokens;
		private int pos;
		private IDictionary vars;

		private CodeExpression(string text, IDictionary vars)
		{
			tokens = Tokenize(text);
			this.vars = vars;
		}

		public static object Evaluate(string text, IDictionary vars)
		{
			CodeExpression e = new CodeExpression(text, vars);
			object v = e.Or();
			if (e.pos < e.tokens.Count)
			{
				throw new FormatException("Syntax error near \"" + e.tokens[e.pos] + "\".");
			}
			return v;
		}

		public static bool IsTrue(object v)
		{
			if (v is double)
			{
				double d = (double)v;
				return !double.IsNaN(d) && d != 0;
			}
			return v != null && ((string)v).Trim().Length > 0;
		}

		private string Peek()
		{
			return pos < tokens.Count ? (string)tokens[pos] : null;
		}

		private bool Accept(params string[] ops)
		{
			string t = Peek();
			if (t == null)
			{
				return false;
			}
			foreach (string op in ops)
			{
				if (string.Compare(t, op, StringComparison.OrdinalIgnoreCase) == 0)
				{
					pos++;
					return true;
				}
			}
			return false;
		}

		private object Or()
		{
			object v = And();
			while (Accept("or", "|"))
			{
				object r = And();
				v = IsTrue(v) || IsTrue(r) ? 1.0 : 0.0;
			}
			return v;
		}

		private object And()
		{
			object v = Not();
			while (Accept("and", "&"))
			{
				object r = Not();
				v = IsTrue(v) && IsTrue(r) ? 1.0 : 0.0;
			}
			return v;
		}

		private object Not()
		{
			if (Accept("not", "^", "~"))
			{
				return IsTrue(Not()) ? 0.0 : 1.0;
			}
			return Compare();
		}

		private object Compare()
		{
			object v = Concat();
			string t = Peek();
			if (t == null)
			{
				return v;
			}
			string op = t.ToLowerInvariant();
			switch (op)
			{
				case "=": case "eq": op = "="; break;
				case "^=": case "~=": case "ne": op = "^="; break;
				case "<": case "lt": op = "<"; break;
				case ">": case "gt": op = ">"; break;
				case "<=": case "le": op = "<="; break;
				case ">=": case "ge": op = ">="; break;
				case "in":
					pos++;
					return In(v);
				default: return v;
			}
			pos++;
			object r = Concat();
			int c = CompareValues(v, r);
			bool result = false;
			switch (op)
			{
				case "=": result = c == 0; break;
				case "^=": result = c != 0; break;
				case "<": result = c < 0; break;
				case ">": result = c > 0; break;
				case "<=": result = c <= 0; break;
				case ">=": result = c >= 0; break;
			}
			return result ? 1.0 : 0.0;
		}

		private object In(object v)
		{
			Expect("(");
			bool found = false;
			while (!Accept(")"))
			{
				Accept(",");
				object item = Concat();
				if (CompareValues(v, item) == 0)
				{
					found = true;
				}
			}
			return found ? 1.0 : 0.0;
		}

		private static int CompareValues(object a, object b)
		{
			if (a is double && b is double)
			{
				double x = (double)a, y = (double)b;
				if (double.IsNaN(x))
				{
					return double.IsNaN(y) ? 0 : -1;
				}
				if (double.IsNaN(y))
				{
					return 1;
				}
				return x.CompareTo(y);
			}
			return string.CompareOrdinal(AsString(a).TrimEnd(), AsString(b).TrimEnd());
		}

		private object Concat()
		{
			object v = Additive();
			while (Accept("||", "!!"))
			{
				v = AsString(v) + AsString(Additive());
			}
			return v;
		}

		private object Additive()
		{
			object v = Term();
			while (true)
			{
				if (Accept("+"))
				{
					v = Num(v) + Num(Term());
				}
				else if (Accept("-"))
				{
					v = Num(v) - Num(Term());
				}
				else
				{
					return v;
				}
			}
		}

		private object Term()
		{
			object v = Power();
			while (true)
			{
				if (Accept("*"))
				{
					v = Num(v) * Num(Power());
				}
				else if (Accept("/"))
				{
					double d = Num(Power());
					v = d == 0 ? double.NaN : Num(v) / d;
				}
				else
				{
					return v;
				}
			}
		}

		private object Power()
		{
			object v = Unary();
			if (Accept("**"))
			{
				return Math.Pow(Num(v), Num(Power()));
			}
			return v;
		}

		private object Unary()
		{
			if (Accept("-"))
			{
				return -Num(Unary());
			}
			if (Accept("+"))
			{
				return Num(Unary());
			}
			return Primary();
		}

		private object Primary()
		{
			string t = Peek();
			if (t == null)
			{
				throw new FormatException("Expression is incomplete.");
			}
			pos++;
			if (t == "(")
			{
				object v = Or();
				Expect(")");
				return v;
			}
			if (t[0] == '\'' || t[0] == '"')
			{
				return t.Substring(1, t.Length - 2).Replace(new string(t[0], 2), new string(t[0], 1));
			}
			if (t == ".")
			{
				return double.NaN;
			}
			double d;
			if (char.IsDigit(t[0]) || t[0] == '.')
			{
				if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				{
					return d;
				}
				throw new FormatException("Invalid number " + t + ".");
			}
			if (!char.IsLetter(t[0]) && t[0] != '_')
			{
				throw new FormatException("Syntax error near \"" + t + "\".");
			}
			if (Accept("("))
			{
				ArrayList args = new ArrayList();
				while (!Accept(")"))
				{
					Accept(",");
					args.Add(Or());
				}
				return Call(t.ToLowerInvariant(), args);
			}
			object value = vars[t];
			return value == null ? (object)double.NaN : value;
		}

		private void Expect(string s)
		{
			if (!Accept(s))
			{
				throw new FormatException("Expected \"" + s + "\".");
			}
		}

		private static object Call(string name, ArrayList args)
		{
			switch (name)
			{
				case "upcase": return AsString(args[0]).ToUpperInvariant();
				case "lowcase": return AsString(args[0]).ToLowerInvariant();
				case "trim": return AsString(args[0]).TrimEnd();
				case "strip": return AsString(args[0]).Trim();
				case "length": return (double)Math.Max(1, AsString(args[0]).TrimEnd().Length);
				case "substr":
					{
						string s = AsString(args[0]);
						int start = Math.Max(0, (int)Num(args[1]) - 1);
						if (start >= s.Length)
						{
							return "";
						}
						int len = args.Count > 2 ? Math.Min((int)Num(args[2]), s.Length - start) : s.Length - start;
						return s.Substring(start, Math.Max(0, len));
					}
				case "abs": return Math.Abs(Num(args[0]));
				case "sqrt": return Math.Sqrt(Num(args[0]));
				case "log": return Math.Log(Num(args[0]));
				case "exp": return Math.Exp(Num(args[0]));
				case "int": return Math.Truncate(Num(args[0]));
				case "sleep":
					{
						double unit = args.Count > 1 ? Num(args[1]) : 1;
						System.Threading.Thread.Sleep((int)(Num(args[0]) * unit * 1000));
						return Num(args[0]);
					}
				case "round":
					{
						double unit = args.Count > 1 ? Num(args[1]) : 1;
						return Math.Round(Num(args[0]) / unit, MidpointRounding.AwayFromZero) * unit;
					}
				case "sum": case "mean": case "min": case "max": case "n":
					{
						double sum = 0, min = double.NaN, max = double.NaN;
						int n = 0;
						foreach (object a in args)
						{
							double d = Num(a);
							if (double.IsNaN(d))
							{
								continue;
							}
							n++;
							sum += d;
							min = double.IsNaN(min) || d < min ? d : min;
							max = double.IsNaN(max) || d > max ? d : max;
						}
						switch (name)
						{
							case "sum": return n == 0 ? double.NaN : sum;
							case "mean": return n == 0 ? double.NaN : sum / n;
							case "min": return min;
							case "max": return max;
							default: return (double)n;
						}
					}
			}
			throw new FormatException("Function " + name.ToUpperInvariant() + " is unknown to this server.");
		}

		public static double Num(object v)
		{
			if (v is double)
			{
				return (double)v;
			}
			double d;
			string s = AsString(v).Trim();
			if (s.Length > 0 && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return d;
			}
			return double.NaN;
		}

		public static string AsString(object v)
		{
			if (v is double)
			{
				double d = (double)v;
				return double.IsNaN(d) ? "." : d.ToString("R", CultureInfo.InvariantCulture);
			}
			return v == null ? "" : (string)v;
		}

		private static ArrayList Tokenize(string text)
		{
			ArrayList list = new ArrayList();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (char.IsWhiteSpace(c))
				{
					i++;
					continue;
				}
				int start = i;
				if (c == '\'' || c == '"')
				{
					i++;
					while (i < text.Length)
					{
						if (text[i] == c)
						{
							if (i + 1 < text.Length && text[i + 1] == c)
							{
								i += 2;
								continue;
							}
							break;
						}
						i++;
					}
					if (i >= text.Length)
					{
						throw new FormatException("Unbalanced quotation mark.");
					}
					i++;
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
				{
					while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
					{
						i++;
					}
					if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
					{
						i++;
						if (i < text.Length && (text[i] == '+' || text[i] == '-'))
						{
							i++;
						}
						while (i < text.Length && char.IsDigit(text[i]))
						{
							i++;
						}
					}
				}
				else if (char.IsLetter(c) || c == '_')
				{
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
					{
						i++;
					}
				}
				else
				{
					string two = i + 1 < text.Length ? text.Substring(i, 2) : "";
					i += (two == "**" || two == "||" || two == "!!" || two == "<=" || two == ">=" || two == "^=" || two == "~=") ? 2 : 1;
				}
				list.Add(text.Substring(start, i - start));
			}
			return list;
		}
	}
}
