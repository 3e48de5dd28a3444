// Stand-in for the Arabic shaping plug-in; a full shaper would outgrow all its callers. The text
// is reversed for left-to-right display, except that each run of digits, Hindu digits too, keeps
// its order; its tashkeel marks (U+064B to U+0652) are dropped unless asked for, and digits become
// Hindu digits (U+0660 to U+0669) when asked for. See README.md.
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			var fixedText = new StringBuilder();
			for (int i = str.Length - 1; i >= 0; i--)
			{
				char c = str[i];
				if (!showTashkeel && c >= '\u064B' && c <= '\u0652')
					continue;
				if (IsDigit(c))
				{
					// A number keeps its own left-to-right order.
					int start = i;
					while (start > 0 && IsDigit(str[start - 1]))
						start--;
					for (int j = start; j <= i; j++)
						fixedText.Append(useHinduNumbers && str[j] <= '9' ? (char)('\u0660' + (str[j] - '0')) : str[j]);
					i = start;
					continue;
				}
				fixedText.Append(c);
			}
			return fixedText.ToString();
		}

		static bool IsDigit(char c)
		{
			return (c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669');
		}
	}
}
