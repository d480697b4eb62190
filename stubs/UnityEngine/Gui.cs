// Stand-in for the Unity engine's immediate-mode GUI and the components and assets the scripts
// hold (GUITexture, Camera, AudioSource, textures, fonts). OnGUI calls are recorded as text lines;
// a text field returns what the host typed into it and a button returns true once when pressed.
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
        public static int depth;

        public static void Label(Rect position, string text) => Engine.drawing.Add("label \"" + text + "\"");

        /// <summary>
        /// The style is ignored, so font, size and colour never reach the recorded line, while
        /// Unity draws the label with them.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);

        public static string TextField(Rect position, string text) => Field(text, null);

        public static string PasswordField(Rect position, string password, char maskChar) => Field(password, maskChar);

        private static string Field(string text, char? mask)
        {
            int n = ++Engine.fieldCount;
            if (Engine.typed.Remove(n, out string typed)) text = typed;
            Engine.drawing.Add("field #" + n + " \"" + (mask == null ? text : new string(mask.Value, text.Length)) + "\"");
            return text;
        }

        public static bool Button(Rect position, string text)
        {
            Engine.drawing.Add("button [" + text + "]");
            return Engine.pressed.Remove(text);
        }

        public static void TextArea(Rect position, string text) => Engine.drawing.Add("text \"" + text + "\"");

        public static void DrawTexture(Rect position, Texture image) => Engine.drawing.Add("texture " + image?.name + " at " + new Vector2(position.x, position.y));
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class Font : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(string name) { this.name = name; }
    }

    public class AudioClip : Object { }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class Camera : Behaviour
    {
        public float depth;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// Unity's PlayOneShot leaves the clip field unchanged, but this stub stores the clip.
        /// isPlaying then stays true, because nothing here ever ends the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            this.clip = clip;
            isPlaying = true;
        }
    }
}
