/*
 * Reindents JSON text by walking it one character at a time. Outside strings it drops whitespace,
 * breaks the line after each opening bracket and each comma and before each closing bracket, and
 * writes a space after each colon. Inside strings every character, escapes included, is copied
 * unchanged.
 */
using System.Text;

/// <summary>
/// Indents the one-line JSON that LitJson writes, four spaces a level, so the asset and config
/// files stay readable. Text inside strings is copied as it is.
/// </summary>
public static class JsonFormatter
{
    public static string PrettyPrint(string json)
    {
        StringBuilder sb = new StringBuilder();
        int depth = 0;
        // True between an opening quote and its closing quote, where brackets, commas and colons
        // are plain text.
        bool inString = false;
        for (int i = 0; i < json.Length; i++)
        {
            char c = json[i];
            if (inString)
            {
                sb.Append(c);
                // An escape copies the next character too, so an escaped quote does not end the
                // string.
                if (c == '\\' && i + 1 < json.Length)
                {
                    sb.Append(json[++i]);
                }
                else if (c == '"')
                {
                    inString = false;
                }
                continue;
            }
            switch (c)
            {
                case '"':
                    inString = true;
                    sb.Append(c);
                    break;
                case '{':
                case '[':
                    sb.Append(c);
                    NewLine(sb, ++depth);
                    break;
                case '}':
                case ']':
                    // Depth drops before the newline so the closing bracket lines up with its
                    // opener: {"a":1} becomes {, then "a": 1 indented four spaces, then } at the
                    // left edge.
                    NewLine(sb, --depth);
                    sb.Append(c);
                    break;
                case ',':
                    sb.Append(c);
                    NewLine(sb, depth);
                    break;
                case ':':
                    sb.Append(": ");
                    break;
                default:
                    if (!char.IsWhiteSpace(c))
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        return sb.ToString();
    }

    static void NewLine(StringBuilder sb, int depth)
    {
        sb.Append('\n').Append(' ', depth * 4);
    }
}
