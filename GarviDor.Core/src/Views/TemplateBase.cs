using System;
using System.Net;
using System.Text;

namespace GarviDor.Core.Views
{
    /// <summary>
    /// Base of the preprocessed Razor templates: Execute writes the page into a buffer through
    /// WriteLiteral (as is), Write (HTML-encoded) and WriteAttribute; GenerateString runs it.
    /// </summary>
    public abstract class CalendarGraphBase
    {
        private StringBuilder _generated = new StringBuilder();

        public abstract void Execute();

        public string GenerateString()
        {
            var saved = _generated;
            _generated = new StringBuilder();
            try
            {
                Execute();
                return _generated.ToString();
            }
            finally
            {
                _generated = saved;
            }
        }

        public void WriteLiteral(string textToAppend)
        {
            _generated.Append(textToAppend);
        }

        public void Write(object value)
        {
            _generated.Append(WebUtility.HtmlEncode(value?.ToString()));
        }

        /// <summary>
        /// Writes prefix, each part and suffix. An attribute whose only part is null or false is
        /// left out, and true writes the attribute's name, as Razor does.
        /// </summary>
        public void WriteAttribute(string name, string prefix, string suffix, params Tuple<string, object, bool>[] values)
        {
            if (values.Length == 1 && (values[0].Item2 == null || false.Equals(values[0].Item2)))
            {
                return;
            }
            _generated.Append(prefix);
            foreach (var part in values)
            {
                _generated.Append(part.Item1);
                var value = true.Equals(part.Item2) ? name : part.Item2;
                if (part.Item3)
                {
                    WriteLiteral(value?.ToString());
                }
                else
                {
                    Write(value);
                }
            }
            _generated.Append(suffix);
        }
    }

    public abstract class LoginProfileTemplateBase : CalendarGraphBase
    {
    }
}
