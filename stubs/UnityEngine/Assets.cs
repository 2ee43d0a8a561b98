// Stand-in for the Unity engine (not rebuilt here): textures, assets, GUI drawing and what the host sets.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

    public enum TextureFormat { RGB24, ARGB32 }
    public enum FilterMode { Trilinear }
    public enum TextureWrapMode { Clamp }

    public class Texture : Object {
    }

    /// <summary>
    /// Pixels are stored row by row from the bottom left.
    /// </summary>
    public class Texture2D : Texture {

        readonly Color[] pixels;

        public FilterMode filterMode;
        public TextureWrapMode wrapMode;

        public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }

        public void SetPixel (int x, int y, Color color) {
            pixels[y * width + x] = color;
        }

        public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight) {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++) {
                System.Array.Copy (pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors) {
            for (int row = 0; row < blockHeight; row++) {
                System.Array.Copy (colors, row * blockWidth, pixels, (y + row) * width + x, blockWidth);
            }
        }

        /// <summary>
        /// There is no graphics card to upload the pixels to.
        /// </summary>
        public void Apply () {
        }
    }

    public class Sprite : Object {
    }

    public class Shader : Object {

        public static Shader Find (string name) {
            return new Shader { name = name };
        }
    }

    public class Material : Object {

        public Shader shader;
        public Color color;

        public Material (Shader shader) {
            this.shader = shader;
        }
    }

    /// <summary>
    /// Serves what the host put under each path, in the order put, as the Resources folders serve their assets.
    /// </summary>
    public static class Resources {

        static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>> ();

        public static void Put (string path, Object asset) {
            if (!assets.ContainsKey (path)) {
                assets[path] = new List<Object> ();
            }
            assets[path].Add (asset);
        }

        public static Object Load (string path) {
            return assets.ContainsKey (path) ? assets[path][0] : null;
        }

        public static Object[] LoadAll (string path) {
            return assets.ContainsKey (path) ? assets[path].ToArray () : new Object[0];
        }
    }

    /// <summary>
    /// Stands in for the renderer: draws nothing, and keeps what the last draw was asked for.
    /// </summary>
    public static class GUI {

        public static Color color = Color.white;

        public static Rect lastPosition;
        public static Texture lastTexture;
        public static Rect lastTexCoords;
        public static Color lastColor;

        public static void DrawTexture (Rect position, Texture image) {
            DrawTextureWithTexCoords (position, image, new Rect (0, 0, 1, 1));
        }

        public static void DrawTextureWithTexCoords (Rect position, Texture image, Rect texCoords) {
            lastPosition = position;
            lastTexture = image;
            lastTexCoords = texCoords;
            lastColor = color;
        }
    }

    public static class Screen {

        public static int width;
        public static int height;
    }

    public static class Time {

        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum SystemLanguage {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Finnish, French,
        German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
        Portuguese, Romanian, Russian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application {

        /// <summary>
        /// The language of this machine's current culture, Unknown where it has none.
        /// </summary>
        public static SystemLanguage systemLanguage {
            get {
                CultureInfo culture = CultureInfo.CurrentCulture;
                while (!culture.IsNeutralCulture && !culture.Equals (CultureInfo.InvariantCulture)) {
                    culture = culture.Parent;
                }
                SystemLanguage language;
                return System.Enum.TryParse (culture.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }
    }
}
