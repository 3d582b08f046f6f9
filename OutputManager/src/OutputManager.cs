using System.Collections.Generic;
using System.Linq;

namespace OutputManager
{
    /// <summary>
    /// Level of a message. The engine writes some levels under more than one spelling (error,
    /// Error, ERROR): each spelling is the same value, so a message written under one is found
    /// under the others.
    /// </summary>
    public enum Level
    {
        Trace,
        Debug,
        debug = Debug,
        Info,
        info = Info,
        INFO = Info,
        Data,
        Warning,
        Error,
        error = Error,
        ERROR = Error
    }

    /// <summary>
    /// One line of the calculation output.
    /// </summary>
    public class Message
    {
        public Level level;
        private readonly string text;

        public Message(Level level, string text)
        {
            this.level = level;
            this.text = text;
        }

        public string GetMessage()
        {
            return text;
        }
    }

    /// <summary>
    /// Collects the messages of one calculation (Reset starts the next). The text dump
    /// (StartParagraph, AddTxtMessage, EndParagraph) is written as Debug messages, indented by one
    /// tab per open paragraph.
    /// </summary>
    public static class OutputManager
    {
        private static readonly List<Message> messages = new List<Message>();
        private static int paragraphLevel = 0;

        public static void Reset()
        {
            messages.Clear();
            paragraphLevel = 0;
        }

        public static void AddMessage(Level level, string text)
        {
            messages.Add(new Message(level, text));
        }

        public static void AddTxtMessage(string text)
        {
            AddMessage(Level.Debug, new string('\t', paragraphLevel) + text);
        }

        public static void StartParagraph(string title)
        {
            AddTxtMessage(title);
            paragraphLevel++;
        }

        public static void EndParagraph(int levels)
        {
            paragraphLevel = System.Math.Max(0, paragraphLevel - levels);
        }

        /// <summary>
        /// All messages; newestFirst gives them in reverse order, as the result box shows them
        /// (the printer writes each layer's values before its title).
        /// </summary>
        public static List<Message> GetAll(bool newestFirst)
        {
            List<Message> all = new List<Message>(messages);
            if (newestFirst)
                all.Reverse();
            return all;
        }

        public static List<Message> GetAllOfLevel(Level level, bool newestFirst)
        {
            return GetAll(newestFirst).Where(x => x.level == level).ToList();
        }
    }
}
