// Stand-in for the Unity engine's prefabs: a prefab or model whose art is missing is built from a plain
// description file in res/ at the path that the code loads. The file
// starts with the line "prefab"; then one object a line:
//   PATH [only] [bare] [hidden] [Component ...] [Component.member=value ...]
// PATH is the object's path below the prefab's root ("." for the root itself); each Component is
// added to it (a game or plug-in type, by name); Component.member=value sets a field or property of
// that component (added if not named before): a number, true/false, an enum's name, a text (quoted
// when it has spaces), x,y[,z] for a vector, or @PATH for another object of the prefab (its
// component of the member's type; a list member gets it added, once a word).
// Animation.clips=idle:1.2,run lists an Animation's clips (with their length in seconds). "only": the
// object's children are those that the description names, so a lookup of another child finds nothing.
// "bare": the object's components are those named, so a GetComponent of another finds nothing.
// "hidden": the object starts inactive, as a prefab saved with it so.
// Everything else stays a blank placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class Prefab
    {
        internal static bool IsDescription(byte[] data) => data != null && data.Length >= 6 && Encoding.ASCII.GetString(data, 0, 6) == "prefab";

        internal static GameObject Build(string name, byte[] data)
        {
            GameObject root = EngineLoop.NewPlaceholderAsset(name);
            var refs = new List<(Component c, MemberInfo m, string path)>();
            string[] lines = Encoding.UTF8.GetString(data).Replace("\r", "").Split('\n');
            for (int n = 1; n < lines.Length; n++)
            {
                List<string> words = Words(lines[n]);
                if (words.Count == 0 || words[0].StartsWith("#")) continue;
                try
                {
                    GameObject go = words[0] == "." ? root : root.transform.Find(words[0]).gameObject;
                    foreach (string w in words.Skip(1))
                    {
                        if (w == "only") { go.only = true; continue; }
                        if (w == "bare") { go.bare = true; continue; }
                        if (w == "hidden") { go.activeSelfField = false; continue; }
                        int eq = w.IndexOf('='), dot = eq < 0 ? -1 : w.LastIndexOf('.', eq);
                        Component c = Component(go, eq < 0 ? w : w.Substring(0, dot));
                        if (eq < 0) continue;
                        string member = w.Substring(dot + 1, eq - dot - 1), value = w.Substring(eq + 1);
                        if (c is Animation anim && member == "clips")
                        {
                            foreach (string clip in value.Split(','))
                            {
                                string[] p = clip.Split(':');
                                anim.AddClip(new AnimationClip { name = p[0], length = p.Length > 1 ? float.Parse(p[1], CultureInfo.InvariantCulture) : 0 }, p[0]);
                            }
                            continue;
                        }
                        MemberInfo m = (MemberInfo)c.GetType().GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                            ?? c.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                            ?? throw new FormatException(c.GetType().Name + " has no " + member);
                        if (value.StartsWith("@")) refs.Add((c, m, value.Substring(1)));
                        else Set(c, m, Parse(value, TypeOf(m)));
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(name + " line " + (n + 1) + ": " + e.Message, e);
                }
            }
            foreach (var (c, m, path) in refs)
            {
                GameObject target = path == "." ? root : root.transform.Find(path)?.gameObject;
                Type t = TypeOf(m), e = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t;
                object v = target == null ? null : e == typeof(GameObject) ? target : e == typeof(Transform) ? target.transform : (object)target.GetComponent(e);
                if (e != t) ((System.Collections.IList)(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c))).Add(v); else Set(c, m, v);
            }
            return root;
        }

        static Component Component(GameObject go, string typeName)
        {
            Type type = FindType(typeName);
            return go.Lookup(type) ?? go.AddComponent(type);
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
                if (t != null) break;
            }
            return types[name] = t ?? throw new FormatException("no component named " + name);
        }

        static Type TypeOf(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        static void Set(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo f) f.SetValue(target, value); else ((PropertyInfo)m).SetValue(target, value);
        }

        static object Parse(string v, Type t)
        {
            if (t == typeof(string)) return v;
            if (t.IsEnum) return Enum.Parse(t, v);
            if (t == typeof(bool)) return bool.Parse(v);
            float[] n = v.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        // Words split at spaces; a quoted word keeps its spaces (the quotes go).
        static List<string> Words(string line)
        {
            var words = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == ' ' && !quoted) { if (any) words.Add(sb.ToString()); sb.Clear(); any = false; }
                else { sb.Append(ch); any = true; }
            }
            if (any) words.Add(sb.ToString());
            return words;
        }
    }
}
