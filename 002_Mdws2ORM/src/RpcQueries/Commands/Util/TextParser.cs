/*
 * Splits text made of lines shaped like file^ien^field^value into Line records, yielding them
 * lazily one at a time. Each line must contain at least three carets and end with '\n'. The value
 * stops at a fourth caret or at the newline.
 */
using System.Collections.Generic;

namespace Mdws2ORM.RpcQueries.Commands.Util
{
    public struct Line
    {
        public readonly string File;
        public readonly string Ien;
        public readonly string Field;
        public readonly string Value;

        public Line(string file, string ien, string field, string value)
        {
            File = file;
            Ien = ien;
            Field = field;
            Value = value;
        }
    }

    public static class TextParser
    {
        public static IEnumerable<Line> GetLines(string text)
        {
            int pos = 0;

            while (pos < text.Length)
            {
                int lineEnd = text.IndexOf('\n', pos);
                int afterCaret = text.IndexOf('^', pos) + 1;
                int afterCaret2 = text.IndexOf('^', afterCaret) + 1;
                int afterCaret3 = text.IndexOf('^', afterCaret2) + 1;
                // The count limits the search to the rest of the current line, so a caret on a
                // later line is never taken. For example, "2^5^.01^ABC^X\n" gives the value ABC,
                // and "2^5^.01^ABC\n" also gives ABC through the newline fallback.
                int valueEnd = text.IndexOf('^', afterCaret3, lineEnd - afterCaret3 + 1);
                if (valueEnd == -1) valueEnd = lineEnd;

                string file = text.Substring(pos, afterCaret - pos - 1);
                string ien = text.Substring(afterCaret, afterCaret2 - afterCaret - 1);
                string field = text.Substring(afterCaret2, afterCaret3 - afterCaret2 - 1);
                string value = text.Substring(afterCaret3, valueEnd - afterCaret3);

                yield return new Line(file, ien, field, value);

                pos = lineEnd + 1;
            }
        }
    }
}
