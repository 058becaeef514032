// Replacement for AsyncPoco: bridges the two T-SQL forms that the project's queries use and that
// SQLite lacks. N'...' becomes '...', and a + that has a string literal on either side (as in
// like N'%' + @0 + N'%') becomes ||. Everything else is kept.
using System.Collections.Generic;
using System.Text;

namespace AsyncPoco
{
	internal static class SqliteDialect
	{
		public static string Rewrite(string sql)
		{
			List<string> tokens = Tokenize(sql);
			var sb = new StringBuilder(sql.Length);
			for (int i = 0; i < tokens.Count; i++)
			{
				string t = tokens[i];
				if (IsNPrefix(tokens, i))
					continue;
				if (t == "+" && (IsLiteral(Neighbour(tokens, i, -1)) || IsLiteral(Neighbour(tokens, i, +1))))
					sb.Append("||");
				else
					sb.Append(t);
			}
			return sb.ToString();
		}

		static bool IsNPrefix(List<string> tokens, int i)
		{
			return (tokens[i] == "N" || tokens[i] == "n") && i + 1 < tokens.Count && IsLiteral(tokens[i + 1]);
		}

		static bool IsLiteral(string token)
		{
			return token != null && token.Length > 0 && token[0] == '\'';
		}

		// The nearest token on one side that is not white space; an N prefix stands for its literal.
		static string Neighbour(List<string> tokens, int i, int step)
		{
			for (int j = i + step; j >= 0 && j < tokens.Count; j += step)
			{
				if (char.IsWhiteSpace(tokens[j][0]))
					continue;
				return IsNPrefix(tokens, j) ? tokens[j + 1] : tokens[j];
			}
			return null;
		}

		// Tokens: '...' literals, words (letters, digits, _, @), runs of white space, and single
		// other characters.
		static List<string> Tokenize(string s)
		{
			var tokens = new List<string>();
			int i = 0;
			while (i < s.Length)
			{
				int start = i;
				char c = s[i];
				if (c == '\'')
				{
					i++;
					while (i < s.Length)
					{
						if (s[i] == '\'')
						{
							if (i + 1 < s.Length && s[i + 1] == '\'') { i += 2; continue; }
							i++;
							break;
						}
						i++;
					}
				}
				else if (IsWordChar(c))
				{
					while (i < s.Length && IsWordChar(s[i])) i++;
				}
				else if (char.IsWhiteSpace(c))
				{
					while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
				}
				else
				{
					i++;
				}
				tokens.Add(s.Substring(start, i - start));
			}
			return tokens;
		}

		static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '@';
		}
	}
}
