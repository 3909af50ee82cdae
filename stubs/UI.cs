// Stand-in for Unity's UI package: a plain replacement, not Unity. Nothing is drawn; the example
// prints the texts.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color32 color = new Color32(0, 0, 0, 255);
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);

            /// <summary>A click: the host calls this.</summary>
            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}
