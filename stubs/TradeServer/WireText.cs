// Part of the stand-in trade server's plain text wire format (stubs/TradeServer), shared with the MT5
// manager API stand-in, which compiles this file too.
using System.Text;

namespace Elviria.TradeServerStub
{
    /// <summary>The escapes of the last argument of a line: \ LF CR as \\ \n \r.</summary>
    internal static class WireText
    {
        internal static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        internal static string Unescape(string text)
        {
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char n = text[++i];
                    c = n == 'n' ? '\n' : n == 'r' ? '\r' : n;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
