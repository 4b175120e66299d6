// Stand-in for Unity's asset import: turns one file of a bundle folder or Resources into an asset, by extension.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetFile
    {
        /// <summary>.prefab -> GameObject template, .bytes/.txt/.lua/.json -> TextAsset, .png -> Texture2D, .shader -> Shader, .mat -> Material.</summary>
        internal static Object Load(string path)
        {
            Object asset;
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".prefab":
                    return PrefabLoader.Load(File.ReadAllText(path));
                case ".bytes":
                case ".txt":
                case ".lua":
                case ".json":
                    asset = new TextAsset(File.ReadAllBytes(path));
                    break;
                case ".png":
                    byte[] png = File.ReadAllBytes(path);
                    asset = png.Length >= 24 ? new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) : new Texture2D(0, 0);
                    break;
                case ".shader":
                    return new Shader(File.ReadAllText(path).Trim());
                case ".mat":
                    asset = LoadMaterial(File.ReadAllText(path));
                    break;
                default:
                    return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(path);
            return asset;
        }

        /// <summary>{"shader": name, "properties": {name: number or [r, g, b(, a)]}}; the shader must exist.</summary>
        static Material LoadMaterial(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement e = doc.RootElement;
                var mat = new Material(Shader.Find(e.GetProperty("shader").GetString()));
                if (e.TryGetProperty("properties", out JsonElement props))
                {
                    foreach (JsonProperty p in props.EnumerateObject())
                    {
                        if (p.Value.ValueKind == JsonValueKind.Number)
                        {
                            mat.SetFloat(p.Name, p.Value.GetSingle());
                        }
                        else
                        {
                            float[] c = Array.ConvertAll(p.Value.EnumerateArray().ToArray(), v => v.GetSingle());
                            mat.SetColor(p.Name, new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f));
                        }
                    }
                }
                return mat;
            }
        }

        static int BigEndian(byte[] b, int i)
        {
            return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        }

        /// <summary>The asset as type (a Sprite is made over a Texture2D), or null.</summary>
        internal static Object As(Object asset, Type type)
        {
            if (type == typeof(Sprite) && asset is Texture2D tex)
            {
                return new Sprite(tex);
            }
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
