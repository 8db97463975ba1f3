// Stand-in for the game server: the world script that tells it what to answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// A world script, one directive a line ('#' starts a comment line):
    ///   on M.N [login]     the reply lines after it answer request M.N (module M, method N);
    ///                      with "login", the pushes follow the replies to it; a later "on" of
    ///                      the same code takes the place of the earlier
    ///   on M.N VALUES      the same for a request M.N whose body starts with VALUES (a map id,
    ///                      say); it goes before a plain "on M.N", a later one before an earlier
    ///   on M.N ... VALUES  the same for a request whose body ends with VALUES
    ///   include PATH       the lines of another script (of each .txt in a folder, by name), PATH
    ///                      from the including file's folder (read by Script.Read)
    ///   reply M.N VALUES   one reply frame with code M.N and the body VALUES
    ///   next               the reply lines after it answer the same request's next time; the
    ///                      last group answers every later time
    ///   push M.N VALUES    a frame sent unasked after the login request's replies
    ///   http PATH          the lines up to "end" answer an HTTP request for PATH
    /// VALUES are pairs TYPE VALUE with TYPE one of u8 u16 u32 u64 i16 i32 bool str (a str with
    /// spaces is quoted), and counted lists "[ VALUES | VALUES ... ]" of items (a u16 count, then
    /// each item's values); "[ ]" is an empty list. Numbers are big-endian, a str is its u16 UTF-8
    /// byte count and the bytes. "check" right after the code puts before the body the u32 checksum
    /// of the body that proto_util.IsChecksumValid expects (c = c * 31 + byte, from 0); "check"
    /// among the values (outside a list) puts there the checksum of the values after it.
    /// </summary>
    public class Script
    {
        public readonly Dictionary<int, List<byte[]>> Replies = new Dictionary<int, List<byte[]>>();
        public readonly List<(int code, byte[] body, bool end, List<byte[]> replies)> BodyReplies = new List<(int, byte[], bool, List<byte[]>)>();
        public readonly List<byte[]> Pushes = new List<byte[]>();
        public readonly Dictionary<string, string> Http = new Dictionary<string, string>();
        public int LoginCode = -1;
        /// <summary>An "on"'s group of replies to the one after it ("next"), and the group each "on" gives now.</summary>
        private readonly Dictionary<List<byte[]>, List<byte[]>> next = new Dictionary<List<byte[]>, List<byte[]>>(), now = new Dictionary<List<byte[]>, List<byte[]>>();

        /// <summary>Each frame: module, method, body (the length is added when sent).</summary>
        public static Script Parse(string text)
        {
            Script script = new Script();
            List<byte[]> current = null;
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                try
                {
                    List<string> words = Split(lines[i]);
                    if (words.Count == 0 || words[0].StartsWith("#")) continue;
                    switch (words[0])
                    {
                        case "on":
                            int code = Code(words[1]);
                            current = new List<byte[]>();
                            if (words.Count > 2 && words[2] != "login")
                            {
                                bool end = words[2] == "...";
                                int at = end ? 3 : 2;
                                MemoryStream start = new MemoryStream();
                                Values(words, ref at, start, false);
                                script.BodyReplies.Insert(0, (code, start.ToArray(), end, current));
                                break;
                            }
                            script.Replies[code] = current;
                            if (words.Count > 2 && words[2] == "login") script.LoginCode = code;
                            break;
                        case "reply":
                            if (current == null) throw new FormatException("reply before any on");
                            current.Add(Frame(words));
                            break;
                        case "next":
                            if (current == null) throw new FormatException("next before any on");
                            List<byte[]> after = new List<byte[]>();
                            script.next[current] = after;
                            current = after;
                            break;
                        case "push":
                            script.Pushes.Add(Frame(words));
                            break;
                        case "http":
                            StringBuilder body = new StringBuilder();
                            while (++i < lines.Length && lines[i].Trim() != "end") body.Append(lines[i]).Append('\n');
                            script.Http[words[1]] = body.ToString();
                            break;
                        default:
                            throw new FormatException("unknown directive " + words[0]);
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException("line " + (i + 1) + ": " + e.Message);
                }
            }
            return script;
        }

        /// <summary>The text of the script in a file, each include replaced by the lines it names.</summary>
        public static string Read(string file)
        {
            StringBuilder text = new StringBuilder();
            foreach (string line in File.ReadAllLines(file))
            {
                List<string> words = Split(line);
                if (words.Count != 2 || words[0] != "include")
                {
                    text.Append(line).Append('\n');
                    continue;
                }
                string path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), words[1]);
                string[] files = Directory.Exists(path) ? Directory.GetFiles(path, "*.txt") : new[] { path };
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files) text.Append(Read(f));
            }
            return text.ToString();
        }

        /// <summary>The replies to request code with body: those of the latest "on" whose VALUES start (or with "...", end) the body, else of the plain "on"; its "next" groups in turn.</summary>
        public List<byte[]> RepliesTo(int code, byte[] body)
        {
            List<byte[]> replies = null, group, after;
            foreach (var on in BodyReplies)
                if (replies == null && on.code == code && on.body.Length <= body.Length && on.body.AsSpan().SequenceEqual(body.AsSpan(on.end ? body.Length - on.body.Length : 0, on.body.Length))) replies = on.replies;
            if (replies == null && !Replies.TryGetValue(code, out replies)) return null;
            if (!now.TryGetValue(replies, out group)) group = replies;
            if (next.TryGetValue(group, out after)) now[replies] = after;
            return group;
        }

        /// <summary>"M.N" gives M*256+N.</summary>
        public static int Code(string word)
        {
            string[] parts = word.Split('.');
            return int.Parse(parts[0]) * 256 + int.Parse(parts[1]);
        }

        public static string Name(int code)
        {
            return (code >> 8) + "." + (code & 255);
        }

        private static byte[] Frame(List<string> words)
        {
            int code = Code(words[1]);
            MemoryStream ms = new MemoryStream();
            ms.WriteByte((byte)(code >> 8));
            ms.WriteByte((byte)code);
            bool check = words.Count > 2 && words[2] == "check";
            int at = check ? 3 : 2;
            MemoryStream body = new MemoryStream();
            Values(words, ref at, body, false);
            if (at < words.Count) throw new FormatException("unexpected " + words[at]);
            if (check)
            {
                uint sum = 0;
                foreach (byte b in body.ToArray()) sum = sum * 31 + b;
                Number(ms, sum, 4);
            }
            body.WriteTo(ms);
            return ms.ToArray();
        }

        /// <summary>Writes pairs from words[at] until the end, or inside a list until '|' or ']'.</summary>
        private static void Values(List<string> words, ref int at, MemoryStream ms, bool inList)
        {
            while (at < words.Count)
            {
                string type = words[at];
                if (inList && (type == "|" || type == "]")) return;
                if (type == "check" && !inList)
                {
                    // The checksum of the rest of the body, which a struct read checks (PBaseAttr).
                    at++;
                    MemoryStream rest = new MemoryStream();
                    Values(words, ref at, rest, false);
                    uint sum = 0;
                    foreach (byte b in rest.ToArray()) sum = sum * 31 + b;
                    Number(ms, sum, 4);
                    rest.WriteTo(ms);
                    continue;
                }
                if (type == "[")
                {
                    at++;
                    MemoryStream items = new MemoryStream();
                    int count = 0;
                    while (words[at] != "]")
                    {
                        if (words[at] == "|") { at++; continue; }
                        Values(words, ref at, items, true);
                        count++;
                    }
                    at++;
                    Number(ms, (ulong)count, 2);
                    items.WriteTo(ms);
                    continue;
                }
                string v = words[at + 1];
                at += 2;
                switch (type)
                {
                    case "u8": Number(ms, byte.Parse(v), 1); break;
                    case "u16": Number(ms, ushort.Parse(v), 2); break;
                    case "u32": Number(ms, uint.Parse(v), 4); break;
                    case "u64": Number(ms, ulong.Parse(v), 8); break;
                    case "i16": Number(ms, (ushort)short.Parse(v), 2); break;
                    case "i32": Number(ms, (uint)int.Parse(v), 4); break;
                    case "bool": Number(ms, bool.Parse(v) ? 1UL : 0UL, 1); break;
                    case "str":
                        byte[] bytes = Encoding.UTF8.GetBytes(v);
                        Number(ms, (ulong)bytes.Length, 2);
                        ms.Write(bytes, 0, bytes.Length);
                        break;
                    default: throw new FormatException("unknown type " + type);
                }
            }
            if (inList) throw new FormatException("list not closed");
        }

        private static void Number(MemoryStream ms, ulong value, int size)
        {
            for (int i = size - 1; i >= 0; i--) ms.WriteByte((byte)(value >> (8 * i)));
        }

        /// <summary>Splits on blanks; "..." is one word without its quotes.</summary>
        private static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i])) { i++; continue; }
                int end;
                if (line[i] == '"')
                {
                    end = line.IndexOf('"', i + 1);
                    if (end < 0) throw new FormatException("unclosed quote");
                    words.Add(line.Substring(i + 1, end - i - 1));
                    i = end + 1;
                    continue;
                }
                end = i;
                while (end < line.Length && !char.IsWhiteSpace(line[end])) end++;
                words.Add(line.Substring(i, end - i));
                i = end;
            }
            return words;
        }
    }
}
