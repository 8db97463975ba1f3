// Stand-in for the Unity engine: Resources, AssetBundle, WWW and the asset types (TextAsset, Texture,
// Material, Shader, AudioClip...). Files come from the repository's res/ folder; a prefab, model or
// effect that res/ lacks is a blank placeholder GameObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
        internal byte[] raw;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; props = new Dictionary<string, object>(source.props); }
        public void SetFloat(string name, float value) => props[name] = value;
        public void SetTexture(string name, Texture value) { props[name] = value; if (name == "_MainTex") mainTexture = value; }
    }

    public class AudioClip : Object { }

    // Resources.Load reads res/PATH.* (any extension); a GameObject that res/ lacks is a blank placeholder.
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object o) && o) return o;
            return loaded[(path, type)] = AssetFiles.Make(AssetFiles.Locate(path), Path.GetFileNameWithoutExtension(path), type);
        }
    }

    internal static class AssetFiles
    {
        // res/PATH exactly, else res/PATH.ext.
        internal static string Locate(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.IsPathRooted(path) ? path : Path.Combine(ResFolder.Path, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
        }

        // The asset of the wanted type made from a file (or from nothing): text and bytes become a TextAsset;
        // art has no file here, so a GameObject (or any Object) is built from its description (Prefab.cs)
        // or else is a blank placeholder, and a texture, clip or material is blank.
        internal static Object Make(string file, string name, Type type) => Make(file, name, type, file == null ? null : File.ReadAllBytes(file));
        // The same from a file's bytes; a GameObject whose bytes describe a prefab is built from them (Prefab.cs).
        internal static Object Make(string file, string name, Type type, byte[] data)
        {
            if (type == typeof(TextAsset)) return data == null ? null : new TextAsset(data) { name = name };
            if (type == typeof(GameObject) || type == typeof(Object)) return Prefab.IsDescription(data) ? Prefab.Build(name, data) : EngineLoop.NewPlaceholderAsset(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D { name = name, raw = data };
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                return (Object)Activator.CreateInstance(type);
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Make(file, name, typeof(GameObject), data)).GetComponent(type);
            return null;
        }
    }

    // A bundle from a file of res/ (or of a downloaded body). Its contents cannot be unpacked here: a text
    // asset is the bundle file's bytes, anything else is the blank placeholder of its kind.
    public class AssetBundle : Object
    {
        internal byte[] data;
        readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        public static AssetBundle LoadFromFile(string path)
        {
            string file = AssetFiles.Locate(path);
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(path), data = file == null ? null : File.ReadAllBytes(file) };
        }
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            if (loaded.TryGetValue((name, type), out Object o) && o) return o;
            if (type == typeof(TextAsset)) o = data == null ? null : new TextAsset(data) { name = name };
            else o = AssetFiles.Make(null, name, type, data);
            return loaded[(name, type)] = o;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) if (o && !(o is GameObject g && g.inScene)) EngineLoop.DestroyNow(o);
            loaded.Clear();
            destroyed = true;
        }
    }

    // A file (file://, or a path) is read from disk at once; http(s) only to 127.0.0.1 or localhost (any other
    // host fails, as there is no network). The request runs in the background; the first look at it waits for
    // the answer (at most the timeout), so that a run of frames on the virtual clock sees it done.
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(byte[], string)> task;
        byte[] body;
        string err;
        AssetBundle bundle;
        Texture2D tex;
        public string url { get; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Uri uri = Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? u : null;
            if (uri == null || uri.IsFile)
            {
                string file = AssetFiles.Locate(uri != null ? uri.LocalPath : url);
                if (file != null) body = File.ReadAllBytes(file); else err = "Couldn't open file " + url;
                task = Task.FromResult((body, err));
            }
            else if (uri.Host == "127.0.0.1" || uri.Host == "localhost")
                task = Fetch(uri, postData);
            else
            {
                err = "Cannot resolve destination host";
                task = Task.FromResult<(byte[], string)>((null, err));
            }
        }

        static async Task<(byte[], string)> Fetch(Uri uri, byte[] postData)
        {
            try
            {
                HttpResponseMessage r = postData == null ? await http.GetAsync(uri)
                    : await http.PostAsync(uri, new ByteArrayContent(postData) { Headers = { ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded") } });
                byte[] b = await r.Content.ReadAsByteArrayAsync();
                return (b, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e) { return (null, e.Message); }
        }

        public bool isDone { get { Finish(); return true; } }
        public float progress => isDone ? 1 : 0;
        public float uploadProgress => isDone ? 1 : 0;
        void Finish()
        {
            task.Wait();
            (body, err) = task.Result;
        }
        public string error { get { Finish(); return err; } }
        public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
        public string text { get { Finish(); return body == null ? "" : Encoding.UTF8.GetString(body); } }
        public Texture2D texture { get { Finish(); return tex ??= new Texture2D { raw = body }; } }
        public AssetBundle assetBundle
        {
            get
            {
                Finish();
                return bundle ??= new AssetBundle { name = Path.GetFileNameWithoutExtension(url), data = body };
            }
        }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
        public void Dispose() { }
        internal override bool KeepWaiting(Coroutine co) => !isDone;
    }
}
