// Stand-in for the Unity engine's UI (not rebuilt here): a panel's image and a label's text.
namespace UnityEngine.UI {

    public class Image : MonoBehaviour {

        public Color color = Color.white;
    }

    public class Text : MonoBehaviour {

        /// <summary>
        /// Starts null here, where Unity's Text starts as an empty string.
        /// </summary>
        public string text;
    }
}
