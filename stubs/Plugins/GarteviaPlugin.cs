// Stand-in for the Gartevia ads SDK's consent plugin (GarteviaPlugin.PrivacyManager): the privacy
// dialog shown before the ads start. On the phone it is a native dialog; here it is a UI hierarchy
// on its own overlay canvas, above every other, with the buttons "Agree" and "Refuse" the player
// clicks. The answer goes to Init's onComplete and the dialog goes away.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GarteviaPlugin
{
    public class PrivacyManager
    {
        public enum PrivacyType { NORMAL }

        /// <summary>The dialog's canvas order: above the game's canvases.</summary>
        const int SortingOrder = 30000;

        static PrivacyManager instance;
        static PrivacyManager() { Engine.ResetSubsystems += () => instance = null; }
        public static PrivacyManager Instance => instance ??= new PrivacyManager();

        string privacyPath = "", protocolPath = "";
        GameObject dialog;

        /// <summary>Shows the consent dialog; the player's answer is passed to onComplete (true: agreed).</summary>
        public void Init(string privacyPath, string protocolPath, Action<bool> onComplete)
        {
            this.privacyPath = privacyPath;
            this.protocolPath = protocolPath;
            if (dialog != null) Object.Destroy(dialog);
            Engine.Output("[privacy] consent dialog: privacy policy " + privacyPath + ", user agreement " + protocolPath + " (Agree / Refuse)");
            dialog = BuildDialog(onComplete);
        }

        public void ShowPrivacy() => Engine.Output("[privacy] shows the privacy policy " + privacyPath);

        public void ShowAbout() => Engine.Output("[privacy] shows the about page (privacy policy " + privacyPath + ", user agreement " + protocolPath + ")");

        GameObject BuildDialog(Action<bool> onComplete)
        {
            float w = Screen.width, h = Screen.height;
            var root = new GameObject("PrivacyDialog", typeof(RectTransform));
            var rootRect = (RectTransform)root.transform;
            rootRect.position = new Vector3(w / 2f, h / 2f, 0f);
            rootRect.sizeDelta = new Vector2(w, h);
            var canvas = root.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.sortingOrder = SortingOrder;
            Object.DontDestroyOnLoad(root);
            // The phone's dialog needs no EventSystem; the stand-in's buttons do.
            if (EventSystem.current == null)
            {
                var es = new GameObject("EventSystem");
                es.transform.SetParent(root.transform, false);
                es.AddComponent<EventSystem>();
            }

            // A screen-wide shade takes the touches that miss the dialog's buttons.
            AddElement("Shade", root.transform, new Vector2(w, h), Vector2.zero).AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
            var panel = AddElement("Panel", root.transform, new Vector2(900, 560), Vector2.zero);
            panel.AddComponent<Image>();
            AddLabel(panel.transform, new Vector2(800, 300), new Vector2(0, 90),
                "Please read the Privacy Policy (" + privacyPath + ") and the User Agreement (" + protocolPath + "). Do you agree?");

            bool answered = false;
            void Answer(bool agreed)
            {
                if (answered) return;
                answered = true;
                Engine.Output("[privacy] " + (agreed ? "agreed" : "refused"));
                if (dialog == root) dialog = null;
                Object.Destroy(root);
                onComplete?.Invoke(agreed);
            }
            AddButton("Refuse", panel.transform, new Vector2(-200, -170), () => Answer(false));
            AddButton("Agree", panel.transform, new Vector2(200, -170), () => Answer(true));
            return root;
        }

        static GameObject AddElement(string name, Transform parent, Vector2 size, Vector2 position)
        {
            var go = new GameObject(name, typeof(RectTransform));
            var rect = (RectTransform)go.transform;
            rect.SetParent(parent, false);
            rect.sizeDelta = size;
            rect.anchoredPosition = position;
            return go;
        }

        static void AddLabel(Transform parent, Vector2 size, Vector2 position, string text)
        {
            var label = AddElement("Text", parent, size, position).AddComponent<Text>();
            label.text = text;
            label.color = Color.black;
            label.raycastTarget = false;
        }

        static void AddButton(string name, Transform parent, Vector2 position, Action onClick)
        {
            var go = AddElement(name, parent, new Vector2(320, 120), position);
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(() => onClick());
            AddLabel(go.transform, new Vector2(300, 100), Vector2.zero, name);
        }
    }
}
