// Stand-in for Unity's render data, resources, asset bundles and JsonUtility (not Unity's code). Nothing is drawn:
// textures keep their real pixels (PNG through StbImageSharp and StbImageWriteSharp), meshes their blend-shape names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect => (float)Screen.width / Screen.height;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture { get; set; }

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var v) ? v : 0;
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                pixels = image.Data;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        internal static Texture2D FromBytes(byte[] data, string name)
        {
            var t = new Texture2D(2, 2) { name = name };
            return t.LoadImage(data) ? t : null;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is ignored and not kept, unlike Unity, whose sprite stores it as its
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public class Mesh : Object
    {
        readonly List<string> shapes = new List<string>();
        public int blendShapeCount => shapes.Count;
        public string GetBlendShapeName(int shapeIndex) => shapes[shapeIndex];
        public int GetBlendShapeIndex(string blendShapeName) => shapes.IndexOf(blendShapeName);

        /// <summary>
        /// Only the shape name is kept here: the frame weight and the delta arrays are ignored,
        /// where Unity stores them as a frame of that shape.
        /// </summary>
        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            if (!shapes.Contains(shapeName)) shapes.Add(shapeName);
        }
    }

    public class Renderer : Component
    {
        Material[] ownMaterials = new Material[0];

        // The renderer's own material objects: a new array each call, the same materials in it.
        public Material[] materials { get => (Material[])ownMaterials.Clone(); set => ownMaterials = (Material[])value.Clone(); }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] weights = new float[0];
        public Mesh sharedMesh { get; set; }

        public float GetBlendShapeWeight(int index) => index >= 0 && index < weights.Length ? weights[index] : 0;

        public void SetBlendShapeWeight(int index, float value)
        {
            if (sharedMesh == null || index < 0 || index >= sharedMesh.blendShapeCount) return;
            if (weights.Length < sharedMesh.blendShapeCount) Array.Resize(ref weights, sharedMesh.blendShapeCount);
            weights[index] = value;
        }
    }

    public static class Resources
    {
        // Where the textures of src/Assets/Resources are found, and the prefabs that the start builds.
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void AddPrefab(string path, GameObject prefab)
        {
            MakeAsset(prefab);
            assets[path] = prefab;
        }

        internal static void MakeAsset(GameObject go)
        {
            PlayerLoop.objects.Remove(go);
            go.inScene = false;
            foreach (Transform child in go.transform) MakeAsset(child.gameObject);
        }

        /// <summary>
        /// Only prefabs given to AddPrefab and PNG files under folder are found, and a PNG only
        /// ever comes back as a Texture2D, so Load&lt;Sprite&gt; gives null. Unity also loads other
        /// asset kinds and image formats, and can return a Sprite for an image imported as one.
        /// </summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            var file = Path.Combine(folder, path + ".png");
            if (!File.Exists(file)) return null;
            return assets[path] = Texture2D.FromBytes(File.ReadAllBytes(file), Path.GetFileName(path));
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Nothing is unloaded and the returned operation is already done, unlike Unity, which
        /// frees unreferenced assets before isDone turns true.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void Clear() => assets.Clear();
    }

    // A bundle file is text, one asset a line: its name, then the blend-shape names of its skinned mesh.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
        readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        internal static AssetBundle FromText(string text, string name)
        {
            var bundle = new AssetBundle { name = name };
            foreach (var line in text.Split('\n').Select(l => l.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries)).Where(l => l.Length > 0))
                bundle.entries[line[0]] = line.Skip(1).ToArray();
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (destroyed || !entries.TryGetValue(name, out var shapes))
            {
                Debug.LogError("AssetBundle " + this.name + " has no asset " + name);
                return null;
            }
            if (!loaded.TryGetValue(name, out var model))
            {
                model = new GameObject(name);
                var mesh = new Mesh { name = name };
                foreach (var shape in shapes) mesh.AddBlendShapeFrame(shape, 100, null, null, null);
                var renderer = model.AddComponent<SkinnedMeshRenderer>();
                renderer.sharedMesh = mesh;
                renderer.materials = new[] { new Material(name) };
                Resources.MakeAsset(model);
                loaded[name] = model;
            }
            return model as T;
        }

        // As Unity: the bundle is destroyed (equals null; a second Unload throws), and with true so are its loaded
        // models and their meshes, which the instances made from them share.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (destroyed) throw new NullReferenceException("The AssetBundle has been unloaded.");
            destroyed = true;
            if (unloadAllLoadedObjects)
                foreach (var model in loaded.Values) model.destroyed = model.GetComponent<SkinnedMeshRenderer>().sharedMesh.destroyed = true;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            try
            {
                using (var doc = JsonDocument.Parse(json))
                    return (T)Read(doc.RootElement, typeof(T));
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
        }

        // Public fields (and [SerializeField] ones) by their names as written; what the JSON lacks keeps its default.
        static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.True;
            if (type.IsPrimitive)
            {
                var text = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                return Convert.ChangeType(double.Parse(text, System.Globalization.CultureInfo.InvariantCulture), type);
            }
            if (type.IsArray || typeof(IList).IsAssignableFrom(type))
            {
                var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = e.EnumerateArray().Select(i => Read(i, itemType)).ToArray();
                var array = Array.CreateInstance(itemType, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            var obj = Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && e.TryGetProperty(f.Name, out var v))
                    f.SetValue(obj, Read(v, f.FieldType));
            return obj;
        }
    }
}
