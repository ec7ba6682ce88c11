// Stand-in for the outside Kingdee.BOS core library (LocaleValue) and its resource library
// (Kingdee.BOS.Resource), which can't be had: only the members the designer calls.
using System.Collections.Generic;
using System.Threading;

namespace Kingdee.BOS
{
    /// <summary>
    /// A text per language, keyed by the culture's LCID; ToString gives the current language's text.
    /// </summary>
    public class LocaleValue
    {
        private readonly Dictionary<int, string> texts = new Dictionary<int, string>();

        public LocaleValue()
        {
        }

        public LocaleValue(string text)
        {
            this[Thread.CurrentThread.CurrentUICulture.LCID] = text;
        }

        public string this[int lcid]
        {
            get
            {
                string text;
                return texts.TryGetValue(lcid, out text) ? text : null;
            }
            set { texts[lcid] = value; }
        }

        public override string ToString()
        {
            return this[Thread.CurrentThread.CurrentUICulture.LCID] ?? "";
        }
    }
}

namespace Kingdee.BOS.Resource
{
    public enum SubSystemType
    {
        FORM,
        WinForm
    }

    public static class ResManager
    {
        /// <summary>
        /// Gives the text passed in, formatted with the args when there are any.
        /// </summary>
        public static string LoadKDString(string text, string id, SubSystemType subSystem, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
