// Stand-in for LitJson: JsonWriter and JsonReader, streaming JSON over Newtonsoft.Json's writer and reader.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace LitJson
{
    public enum JsonToken
    {
        None,
        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }

    public class JsonWriter
    {
        readonly StringBuilder m_Builder;
        readonly TextWriter m_Writer;
        Newtonsoft.Json.JsonTextWriter m_Json;
        bool m_PrettyPrint;

        public JsonWriter() : this(new StringBuilder()) { }

        public JsonWriter(StringBuilder sb)
        {
            m_Builder = sb;
            m_Writer = new StringWriter(sb, CultureInfo.InvariantCulture);
            Reset();
        }

        public JsonWriter(TextWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            m_Writer = writer;
            Reset();
        }

        public int IndentValue { get; set; } = 4;
        /// <summary>
        /// This stub only stores Validate. Newtonsoft's writer still throws on an out-of-order call
        /// whatever it holds, whereas LitJson skips its own checks when it is false.
        /// </summary>
        public bool Validate { get; set; } = true;
        public bool LowerCaseProperties { get; set; }
        public TextWriter TextWriter { get { return m_Writer; } }

        public bool PrettyPrint
        {
            get { return m_PrettyPrint; }
            set
            {
                m_PrettyPrint = value;
                m_Json.Formatting = value ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None;
                m_Json.Indentation = IndentValue;
            }
        }

        public void Reset()
        {
            m_Json = new Newtonsoft.Json.JsonTextWriter(m_Writer);
            m_Json.CloseOutput = false;
            m_Json.Formatting = m_PrettyPrint ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None;
            m_Json.Culture = CultureInfo.InvariantCulture;
        }

        internal void Flush()
        {
            m_Json.Flush();
        }

        public void WriteObjectStart() { m_Json.WriteStartObject(); }
        public void WriteObjectEnd() { m_Json.WriteEndObject(); Flush(); }
        public void WriteArrayStart() { m_Json.WriteStartArray(); }
        public void WriteArrayEnd() { m_Json.WriteEndArray(); Flush(); }
        public void WritePropertyName(string name) { m_Json.WritePropertyName(LowerCaseProperties && name != null ? name.ToLowerInvariant() : name); }
        public void Write(bool boolean) { m_Json.WriteValue(boolean); Flush(); }
        public void Write(decimal number) { m_Json.WriteValue(number); Flush(); }
        public void Write(double number) { m_Json.WriteValue(number); Flush(); }
        public void Write(float number) { m_Json.WriteValue((double)number); Flush(); }
        public void Write(int number) { m_Json.WriteValue(number); Flush(); }
        public void Write(long number) { m_Json.WriteValue(number); Flush(); }
        public void Write(ulong number) { m_Json.WriteValue(number); Flush(); }
        public void Write(string str) { if (str == null) m_Json.WriteNull(); else m_Json.WriteValue(str); Flush(); }
        internal void WriteNull() { m_Json.WriteNull(); Flush(); }

        public override string ToString()
        {
            Flush();
            return m_Builder != null ? m_Builder.ToString() : string.Empty;
        }
    }

    public class JsonReader
    {
        internal readonly Newtonsoft.Json.JsonTextReader m_Json;

        public JsonReader(string json_text) : this(new StringReader(json_text)) { }

        public JsonReader(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            m_Json = new Newtonsoft.Json.JsonTextReader(reader);
            m_Json.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
            m_Json.FloatParseHandling = Newtonsoft.Json.FloatParseHandling.Double;
            m_Json.CloseInput = true;
        }

        /// <summary>
        /// These three flags are only stored. Comments and single-quoted strings are read whatever
        /// they hold, and unmatched members are skipped; LitJson rejects comments and single quotes
        /// when these flags are false.
        /// </summary>
        public bool AllowComments { get; set; } = true;
        public bool AllowSingleQuotedStrings { get; set; } = true;
        public bool SkipNonMembers { get; set; } = true;
        public bool EndOfInput { get; private set; }
        public bool EndOfJson { get; private set; }
        public JsonToken Token { get; private set; }
        public object Value { get; private set; }

        public bool Read()
        {
            while (m_Json.Read())
            {
                Value = null;
                switch (m_Json.TokenType)
                {
                    case Newtonsoft.Json.JsonToken.StartObject: Token = JsonToken.ObjectStart; break;
                    case Newtonsoft.Json.JsonToken.EndObject: Token = JsonToken.ObjectEnd; break;
                    case Newtonsoft.Json.JsonToken.StartArray: Token = JsonToken.ArrayStart; break;
                    case Newtonsoft.Json.JsonToken.EndArray: Token = JsonToken.ArrayEnd; break;
                    case Newtonsoft.Json.JsonToken.PropertyName: Token = JsonToken.PropertyName; Value = m_Json.Value; break;
                    case Newtonsoft.Json.JsonToken.String: Token = JsonToken.String; Value = m_Json.Value; break;
                    case Newtonsoft.Json.JsonToken.Boolean: Token = JsonToken.Boolean; Value = m_Json.Value; break;
                    case Newtonsoft.Json.JsonToken.Null: Token = JsonToken.Null; break;
                    case Newtonsoft.Json.JsonToken.Float: Token = JsonToken.Double; Value = Convert.ToDouble(m_Json.Value, CultureInfo.InvariantCulture); break;
                    case Newtonsoft.Json.JsonToken.Integer:
                        {
                            object v = m_Json.Value;
                            if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) { Token = JsonToken.Int; Value = (int)(long)v; }
                            else if (v is long) { Token = JsonToken.Long; Value = v; }
                            else { Token = JsonToken.Double; Value = Convert.ToDouble(v, CultureInfo.InvariantCulture); }
                            break;
                        }
                    default:
                        continue;
                }
                EndOfJson = m_Json.Depth == 0 && (Token == JsonToken.ObjectEnd || Token == JsonToken.ArrayEnd || Token >= JsonToken.Int);
                return true;
            }
            EndOfInput = true;
            EndOfJson = true;
            return false;
        }

        public void Close()
        {
            m_Json.Close();
            EndOfInput = true;
        }
    }
}
