// Stand-in for the Unity Android player: one run of the app and the commands a person gives it.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Session
    {
        public bool Ended { get { return Host.QuitRequested; } }

        /// <summary>Starts the app as the Android player does: options --build-config FILE, --data DIR, --scene NAME to start at
        /// another declared scene (as the editor plays an open scene: the scripts' own test scenes), --network wifi|mobile|5g|none
        /// (the device's), --host-info JSON (what a host app hands over, GVRSDK build).</summary>
        public static Session Start(params string[] args)
        {
            string data = null, config = null, first = Scenes.First, network = null, host = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--build-config") config = args[++i];
                else if (args[i] == "--scene") first = args[++i];
                else if (args[i] == "--network") network = args[++i];
                else if (args[i] == "--host-info") host = args[++i];
            }
            Host.Reset(data);
            if (network != null) AndroidDevice.Network = network;
            if (host != null) AndroidDevice.HostInfo = host;
            Host.ResourceFiles.Clear();
            if (config != null) Host.ResourceFiles["BuildConfig"] = System.IO.Path.GetFullPath(config);
            Scenes.Install();
            Host.LoadSceneNow(first);
            return new Session();
        }

        public string Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return "";
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "wait":
                    Host.Run(rest.Length == 0 ? 1f : float.Parse(rest, CultureInfo.InvariantCulture));
                    return "";
                case "scene": return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n";
                case "show": return Show(rest);
                case "click": return Click(rest);
                case "type":
                    {
                        int s = rest.IndexOf(' ');
                        return Type(s < 0 ? rest : rest.Substring(0, s), s < 0 ? "" : rest.Substring(s + 1));
                    }
                case "key": if (!AndroidDevice.Tap(rest)) Host.Press(rest); Host.Step(); Host.Step(); return "";
                case "say": if (!AndroidDevice.Say(rest)) return "nobody is listening\n"; Host.Step(); return "";
                case "user": if (!AndroidDevice.PushUserInfo(rest)) return "nobody is listening\n"; Host.Step(); return "";
                case "quit": Host.Quit(); return "";
                default: return "unknown command: " + cmd + "\n";
            }
        }

        // ------------------------------------------------------------ finding objects
        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
        /// <summary>The first active object, in hierarchy order, whose path from its root ends with PATH.</summary>
        public static GameObject Find(string path)
        {
            return Host.AllObjects(false).FirstOrDefault(g => { string p = PathOf(g.transform); return p == path || p.EndsWith("/" + path); });
        }

        // ------------------------------------------------------------ show
        string Show(string path)
        {
            var sb = new StringBuilder();
            if (path.Length == 0) foreach (GameObject r in Host.Roots.ToArray()) { if (r.hideFlags != HideFlags.HideInHierarchy) Print(r, 0, sb); }
            else
            {
                GameObject g = Find(path);
                if (g == null) return "no active object " + path + "\n";
                Print(g, 0, sb);
            }
            if (path.Length == 0) foreach (string l in Host.GUILabels) sb.Append("[").Append(l).Append("]\n");   // the OnGUI buttons
            return sb.ToString();
        }
        static void Print(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.activeInHierarchy || g.GetComponents<CanvasGroup>().Any(c => c.alpha == 0)) return;   // a faded-out group shows nothing
            sb.Append(' ', depth * 2).Append(g.name);
            foreach (Component c in g.GetComponents<Component>())
            {
                string seen = Seen(c);
                if (seen != null) sb.Append(" | ").Append(seen);
            }
            sb.Append('\n');
            foreach (Transform c in g.transform) Print(c.gameObject, depth + 1, sb);
        }
        static string Seen(Component c)
        {
            if (c is Behaviour b && !b.enabled && (c is Graphic || c is Selectable)) return null;
            switch (c)
            {
                case Transform t: return t.localScale == Vector3.zero ? "scale 0" : null;   // shrunk to nothing: nobody sees it
                case Text t: return "\"" + t.text + "\"";
                case TMP_Text t: return "\"" + t.text + "\"";
                case Toggle t: return t.isOn ? "on" : "off";
                case Slider s: return "slider " + s.value.ToString("0.##", CultureInfo.InvariantCulture);
                case InputField i: return "input \"" + i.text + "\"";
                case TMP_InputField i: return "input \"" + i.text + "\"";
                case Button btn: return btn.interactable ? null : "not interactable";
                case Image i: return i.sprite != null && i.sprite.name.Length > 0 ? "image " + i.sprite.name
                    : i.fillAmount < 1 ? "fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : null;
                case RawImage r: return r.texture == null ? null : "picture " + (r.texture.name.Length > 0 ? r.texture.name : r.texture.width + "x" + r.texture.height);
                default: return null;
            }
        }

        // ------------------------------------------------------------ click and type
        string Click(string path)
        {
            GameObject g = Find(path);
            if (g == null)
            {
                if (Host.ClickGUI(path)) return "";
                return "no active object " + path + "\n";
            }
            var selectable = g.GetComponents<Selectable>().FirstOrDefault(x => x is Button || x is Toggle);
            if (selectable != null && !selectable.IsInteractable()) return path + " is not interactable\n";
            Host.Tapped = g; Host.TapPhase = TouchPhase.Began;   // a finger on the screen (phones read the touch)
            Host.Step();
            Host.TapPhase = TouchPhase.Ended;
            var e = new PointerEventData(EventSystem.current) { pointerCurrentRaycast = new RaycastResult { gameObject = g } };
            var handlers = selectable != null ? new Component[] { selectable } : g.GetComponents<Component>();
            foreach (var h in handlers.OfType<IPointerEnterHandler>()) h.OnPointerEnter(e);
            foreach (var h in handlers.OfType<IPointerDownHandler>()) h.OnPointerDown(e);
            foreach (var h in handlers.OfType<IPointerUpHandler>()) h.OnPointerUp(e);
            foreach (var h in handlers.OfType<IPointerClickHandler>()) h.OnPointerClick(e);
            foreach (var h in handlers.OfType<IPointerExitHandler>()) h.OnPointerExit(e);
            Host.Step();
            Host.Tapped = null;
            return "";
        }
        string Type(string path, string text)
        {
            GameObject g = Find(path);
            if (g == null) return "no active object " + path + "\n";
            var input = g.GetComponents<InputField>().FirstOrDefault();
            var tmp = g.GetComponents<TMP_InputField>().FirstOrDefault();
            if (input != null) { input.text = text; input.onEndEdit.Invoke(text); }
            else if (tmp != null) { tmp.text = text; tmp.onEndEdit.Invoke(text); }
            else return path + " has no input field\n";
            Host.Step();
            return "";
        }
    }
}
