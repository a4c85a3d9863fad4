// Stand-in for ArabicSupport (ArabicFixer): joins Arabic letters into their presentation forms, in visual order.
using System;

namespace ArabicSupport
{
	/// <summary>
	/// Shapes the Arabic letters U+0621..U+064A into their Presentation Forms-B glyphs and reverses
	/// each line that has them for left-to-right display; runs of Latin letters and digits keep
	/// their order. Lines without Arabic letters come back unchanged. No lam-alef ligatures.
	/// </summary>
	public static class ArabicFixer
	{
		// Forms of U+0621..U+064A in Unicode order: 1 (hamza, joins nothing), 2 (isolated, final:
		// joins only the letter before) or 4 (isolated, final, initial, medial); 0 where the block
		// has none (U+063B..U+0640), left as they are.
		const string Forms = "122224242444442222444444440000004444444224";

		// The block lists each letter's forms one after another from U+FE80.
		static readonly int[] Isolated = BuildIsolated();

		static int[] BuildIsolated()
		{
			int[] isolated = new int[Forms.Length];
			int code = 0xFE80;
			for (int i = 0; i < Forms.Length; i++)
			{
				isolated[i] = code;
				code += Forms[i] - '0';
			}
			return isolated;
		}

		static int FormCount(char c)
		{
			return c >= 0x0621 && c <= 0x064A ? Forms[c - 0x0621] - '0' : 0;
		}

		/// <summary>
		/// The character next to i in direction step, passing over harakat (U+064B..U+065F); '\0'
		/// past either end.
		/// </summary>
		static char Neighbour(string line, int i, int step)
		{
			do i += step; while (i >= 0 && i < line.Length && line[i] >= 0x064B && line[i] <= 0x065F);
			return i >= 0 && i < line.Length ? line[i] : '\0';
		}

		static bool IsLeftToRight(char c)
		{
			return char.IsDigit(c) || (char.IsLetter(c) && c < 0x0590);
		}

		public static string Fix(string str)
		{
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i]);
			return string.Join("\n", lines);
		}

		static string FixLine(string line)
		{
			char[] chars = line.ToCharArray();
			bool arabic = false;
			for (int i = 0; i < chars.Length; i++)
			{
				int forms = FormCount(line[i]);
				if (forms == 0) continue;
				arabic = true;
				bool joinsBefore = forms > 1 && FormCount(Neighbour(line, i, -1)) == 4;
				bool joinsAfter = forms == 4 && FormCount(Neighbour(line, i, 1)) > 1;
				int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
				chars[i] = (char) (Isolated[line[i] - 0x0621] + form);
			}
			if (!arabic) return line;
			Array.Reverse(chars);
			// Latin words and numbers read left to right: each such run is turned back.
			for (int start = 0, end; start < chars.Length; start = end + 1)
			{
				end = start;
				while (end < chars.Length && IsLeftToRight(chars[end])) end++;
				Array.Reverse(chars, start, end - start);
			}
			return new string(chars);
		}
	}
}
