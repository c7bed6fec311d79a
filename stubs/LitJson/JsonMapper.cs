// Stand-in for the LitJson plug-in: the Lexer that reads JSON text into tokens, JsonMapper that builds
// JsonData (or a typed object) from them and writes objects back as JSON, and JsonWriter's string escaping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace LitJson
{
    public class JsonException : ApplicationException
    {
        public JsonException(string message) : base(message) { }
    }

    public enum JsonToken { None, ObjectStart, ObjectEnd, ArrayStart, ArrayEnd, PropertyName, String, Int, Long, Double, Boolean, Null }

    /// <summary>Reads JSON text into tokens: single-quoted strings and comments allowed, as in LitJson.</summary>
    public class Lexer
    {
        readonly string text;
        int pos;

        public Lexer(string text) { this.text = text ?? string.Empty; }

        public bool AllowComments { get; set; } = true;
        public bool AllowSingleQuotedStrings { get; set; } = true;
        public bool EndOfInput { get { SkipBlank(); return pos >= text.Length; } }
        public JsonToken Token { get; private set; }
        public object Value { get; private set; }

        void SkipBlank()
        {
            while (pos < text.Length)
            {
                char c = text[pos];
                if (char.IsWhiteSpace(c) || c == '\uFEFF') pos++;
                else if (AllowComments && c == '/' && pos + 1 < text.Length && text[pos + 1] == '/')
                {
                    while (pos < text.Length && text[pos] != '\n') pos++;
                }
                else if (AllowComments && c == '/' && pos + 1 < text.Length && text[pos + 1] == '*')
                {
                    int end = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                    pos = end < 0 ? text.Length : end + 2;
                }
                else break;
            }
        }

        JsonException Error(string what) { return new JsonException(what + " at position " + pos); }

        /// <summary>Moves to the next token; false at the end of the text.</summary>
        public bool NextToken()
        {
            SkipBlank();
            Value = null;
            if (pos >= text.Length) { Token = JsonToken.None; return false; }
            char c = text[pos];
            switch (c)
            {
                case '{': pos++; Token = JsonToken.ObjectStart; return true;
                case '}': pos++; Token = JsonToken.ObjectEnd; return true;
                case '[': pos++; Token = JsonToken.ArrayStart; return true;
                case ']': pos++; Token = JsonToken.ArrayEnd; return true;
                // Commas and colons are skipped wherever they appear, so [1 2] or {"a" 1} parse
                // without error, where LitJson's reader throws JsonException for a missing or
                // misplaced separator.
                case ',': pos++; return NextToken();
                case ':': pos++; return NextToken();
                case '"': Token = JsonToken.String; Value = ReadString('"'); return true;
                case '\'':
                    if (!AllowSingleQuotedStrings) throw Error("Invalid character '''");
                    Token = JsonToken.String; Value = ReadString('\''); return true;
            }
            if (c == '-' || char.IsDigit(c)) { ReadNumber(); return true; }
            if (Match("true")) { Token = JsonToken.Boolean; Value = true; return true; }
            if (Match("false")) { Token = JsonToken.Boolean; Value = false; return true; }
            if (Match("null")) { Token = JsonToken.Null; return true; }
            throw Error("Invalid character '" + c + "'");
        }

        bool Match(string word)
        {
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0) return false;
            pos += word.Length;
            return true;
        }

        string ReadString(char quote)
        {
            var sb = new StringBuilder();
            pos++;
            while (pos < text.Length)
            {
                char c = text[pos++];
                if (c == quote) return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (pos >= text.Length) break;
                char e = text[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 't': sb.Append('\t'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > text.Length) throw Error("Bad unicode escape");
                        sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber));
                        pos += 4;
                        break;
                    // Any other escaped character is kept as itself, e.g. \q gives q, where
                    // LitJson rejects it.
                    default: sb.Append(e); break;
                }
            }
            throw Error("Unterminated string");
        }

        void ReadNumber()
        {
            int start = pos;
            if (text[pos] == '-') pos++;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == 'e' || text[pos] == 'E' || text[pos] == '+' || text[pos] == '-')) pos++;
            string s = text.Substring(start, pos - start);
            int i;
            long l;
            if (s.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) { Token = JsonToken.Int; Value = i; }
            else if (s.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) { Token = JsonToken.Long; Value = l; }
            else { Token = JsonToken.Double; Value = double.Parse(s, CultureInfo.InvariantCulture); }
        }
    }

    public static class JsonWriter
    {
        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ' || c > '~') sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    public static class JsonMapper
    {
        /// <summary>Reads JSON text into JsonData; null for empty text.</summary>
        public static JsonData ToObject(string json)
        {
            var lexer = new Lexer(json);
            if (!lexer.NextToken()) return null;
            return ReadValue(lexer);
        }

        static JsonData ReadValue(Lexer lexer)
        {
            switch (lexer.Token)
            {
                case JsonToken.Null: return null;
                case JsonToken.String: return new JsonData((string)lexer.Value);
                case JsonToken.Int: return new JsonData((int)lexer.Value);
                case JsonToken.Long: return new JsonData((long)lexer.Value);
                case JsonToken.Double: return new JsonData((double)lexer.Value);
                case JsonToken.Boolean: return new JsonData((bool)lexer.Value);
                case JsonToken.ArrayStart:
                {
                    var data = new JsonData();
                    data.SetJsonType(JsonType.Array);
                    while (true)
                    {
                        if (!lexer.NextToken()) throw new JsonException("Unterminated array");
                        if (lexer.Token == JsonToken.ArrayEnd) return data;
                        data.Add(ReadValue(lexer));
                    }
                }
                case JsonToken.ObjectStart:
                {
                    var data = new JsonData();
                    data.SetJsonType(JsonType.Object);
                    while (true)
                    {
                        if (!lexer.NextToken()) throw new JsonException("Unterminated object");
                        if (lexer.Token == JsonToken.ObjectEnd) return data;
                        if (lexer.Token != JsonToken.String) throw new JsonException("Expected a property name");
                        string key = (string)lexer.Value;
                        if (!lexer.NextToken()) throw new JsonException("Expected a value for '" + key + "'");
                        data[key] = ReadValue(lexer);
                    }
                }
                default: throw new JsonException("Unexpected token " + lexer.Token);
            }
        }

        public static T ToObject<T>(string json) { return (T)ToObject(typeof(T), ToObject(json)); }
        public static object ToObject(string json, Type type) { return ToObject(type, ToObject(json)); }

        /// <summary>Fills an object of the given type from JsonData: public fields and writable properties by name.</summary>
        static object ToObject(Type type, JsonData data)
        {
            // A JSON null for a value type gives that type's default, e.g. 0 for an int field,
            // where LitJson throws JsonException unless the type is a class or Nullable.
            if (data == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            Type inner = Nullable.GetUnderlyingType(type);
            if (inner != null) return ToObject(inner, data);
            if (type == typeof(JsonData) || type == typeof(object)) return data;
            // A value that is not a string becomes its ToString text, e.g. 5 gives "5", where
            // LitJson throws JsonException for such a mismatch.
            if (type == typeof(string)) return data.IsString ? (string)data : data.ToString();
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(Scalar(data), CultureInfo.InvariantCulture));
            // Convert.ChangeType takes any convertible pair, so the string "7" fills an int with 7
            // and true fills an int with 1; LitJson only converts the pairs it has importers for
            // and throws JsonException for the rest.
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(Scalar(data), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                Array a = Array.CreateInstance(et, data.Count);
                for (int i = 0; i < data.Count; i++) a.SetValue(ToObject(et, data[i]), i);
                return a;
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                var d = (IDictionary)Activator.CreateInstance(type);
                Type vt = type.IsGenericType ? type.GetGenericArguments()[1] : typeof(object);
                Type kt = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(string);
                foreach (string key in data.Keys) d[Convert.ChangeType(key, kt, CultureInfo.InvariantCulture)] = ToObject(vt, data[key]);
                return d;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var l = (IList)Activator.CreateInstance(type);
                Type et = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                for (int i = 0; i < data.Count; i++) l.Add(ToObject(et, data[i]));
                return l;
            }
            object obj = Activator.CreateInstance(type, true);
            foreach (string key in data.Keys)
            {
                FieldInfo f = type.GetField(key, BindingFlags.Instance | BindingFlags.Public);
                if (f != null) { f.SetValue(obj, ToObject(f.FieldType, data[key])); continue; }
                PropertyInfo p = type.GetProperty(key, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite) p.SetValue(obj, ToObject(p.PropertyType, data[key]), null);
            }
            return obj;
        }

        static object Scalar(JsonData data)
        {
            switch (data.GetJsonType())
            {
                case JsonType.Int: return (int)data;
                case JsonType.Long: return (long)data;
                case JsonType.Double: return (double)data;
                case JsonType.Boolean: return (bool)data;
                case JsonType.String: return (string)data;
                default: throw new JsonException("Can't convert " + data.GetJsonType() + " to a value");
            }
        }

        /// <summary>Writes an object as JSON: JsonData as it is, collections, and public fields and properties.</summary>
        public static string ToJson(object obj)
        {
            var sb = new StringBuilder();
            WriteValue(sb, obj);
            return sb.ToString();
        }

        /// <summary>
        /// No nesting depth is tracked, so an object that refers back to itself recurses until the
        /// stack overflows, where LitJson stops at a depth of 100 with JsonException.
        /// </summary>
        static void WriteValue(StringBuilder sb, object obj)
        {
            if (obj == null) { sb.Append("null"); return; }
            if (obj is JsonData jd) { jd.Write(sb); return; }
            if (obj is string s) { JsonWriter.WriteString(sb, s); return; }
            if (obj is bool b) { sb.Append(b ? "true" : "false"); return; }
            if (obj is Enum) { sb.Append(Convert.ToInt64(obj).ToString(CultureInfo.InvariantCulture)); return; }
            // A decimal is converted to double here and can lose digits, where LitJson writes the
            // decimal's own text.
            if (obj is float || obj is double || obj is decimal) { sb.Append(Convert.ToDouble(obj).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (obj.GetType().IsPrimitive) { sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture)); return; }
            if (obj is IDictionary dict)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry e in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    JsonWriter.WriteString(sb, Convert.ToString(e.Key, CultureInfo.InvariantCulture));
                    sb.Append(':');
                    WriteValue(sb, e.Value);
                }
                sb.Append('}');
                return;
            }
            // Any other IEnumerable, such as a HashSet, is written as an array, where LitJson
            // writes only IList values as arrays.
            if (obj is IEnumerable items)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in items)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteValue(sb, item);
                }
                sb.Append(']');
                return;
            }
            sb.Append('{');
            bool firstMember = true;
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!firstMember) sb.Append(',');
                firstMember = false;
                JsonWriter.WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj));
            }
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
                if (!firstMember) sb.Append(',');
                firstMember = false;
                JsonWriter.WriteString(sb, p.Name);
                sb.Append(':');
                WriteValue(sb, p.GetValue(obj, null));
            }
            sb.Append('}');
        }
    }
}
