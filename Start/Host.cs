// The host's part: a new play session with the scene built, the server stand-in started and the web pointed at it,
// then frames at a fixed step driven by typed commands, one a line (touch, keys, the device and the Android side).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Vuforia;

namespace Start
{
    /// <summary>
    /// Owns one play session: the constructor sets the engine-wide state and builds the scene, Run
    /// turns each typed line into input plus one frame, and Dispose removes the static event hooks
    /// and the session's files.
    /// </summary>
    public class Host : IDisposable
    {
        /// <summary>
        /// Printed by Run's default case, so it appears for "help" and for any command word it does
        /// not know.
        /// </summary>
        public const string Help =
            "commands, one a line:\n" +
            "  tap PATH                      tap an object (its Button or click handler), e.g. tap Canvas/Btn_Menu\n" +
            "  slider PATH VALUE             drag a slider to a value\n" +
            "  key KEY                       press a key (Space, A, B, M, N, Alpha0-9, Keypad0-9)\n" +
            "  drag PATH DX DY               a one-finger drag that starts on an object\n" +
            "  pinch PIXELS                  a two-finger pinch, apart (+) or together (-)\n" +
            "  android OBJECT METHOD [ARGS]  a message from the Android side (one argument: the rest of the line)\n" +
            "  network on|off                the device's network\n" +
            "  tilt X [Z]                    the AR camera's tilt in degrees\n" +
            "  arinit ERROR                  the AR init result, e.g. INIT_NO_CAMERA_ACCESS\n" +
            "  wait SECONDS                  let the frames run\n" +
            "  show PATH                     an object and its children\n" +
            "  quit";

        readonly TextWriter output;
        /// <summary>
        /// A new folder under the temp path for each Host, named by a GUID so two sessions never
        /// share saved files; Dispose deletes it with everything in it.
        /// </summary>
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "fittingroom-" + Guid.NewGuid().ToString("N"));
        public Server.FittingServer Server { get; } = new Server.FittingServer();

        public Host(TextWriter output)
        {
            this.output = output;
            // The session is reset before anything else, because SceneBuilder.Build and the first
            // frame both work inside it.
            PlayerLoop.NewSession(typeof(GetUserFace).Assembly);
            VuforiaRuntime.NewSession();
            // The server address, reachability, folders and volume are set before the scene is
            // built, so they already hold when its objects first run.
            UnityWebRequest.serverAddress = Server.Address;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.dataPath = Path.Combine(dataFolder, "Assets");
            Application.persistentDataPath = Path.Combine(dataFolder, "com.rendano", "files");
            // CreateDirectory also creates every missing parent folder, including dataFolder
            // itself.
            Directory.CreateDirectory(Application.persistentDataPath);
            AudioListener.volume = 1;
            // Both are static events; Dispose unsubscribes them so a disposed Host stops writing
            // to its output.
            Debug.logged += Print;
            AndroidJavaObject.called += OnAndroidCall;
            SceneBuilder.Build();
            // One frame right after building, so the scene has started before the first command
            // arrives.
            PlayerLoop.Frame();
        }

        /// <summary>
        /// Lines starting with "Error" or "Exception" pass unchanged and all others get a prefix;
        /// for example "ready" prints as "Log: ready".
        /// </summary>
        void Print(string line) => output.WriteLine(line.StartsWith("Error") || line.StartsWith("Exception") ? line : "Log: " + line);
        void OnAndroidCall(string call) => output.WriteLine("Android: " + call);

        /// <summary>
        /// A count of zero or less runs no frame.
        /// </summary>
        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) PlayerLoop.Frame();
        }

        // Runs one command, then the frame it happens in; false when the session ends.
        public bool Run(string line)
        {
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the
            // empty words that runs of spaces would leave.
            var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with "#" are skipped without running a frame.
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            // The line after the command word, with the spaces inside it kept; "tap
            // Canvas/Btn_Menu " gives "Canvas/Btn_Menu".
            var rest = line.Trim().Substring(words[0].Length).Trim();
            // The work to do inside the shared frame below; commands that only set state (key,
            // network, tilt, arinit) leave it null and rely on that frame alone.
            Action events = null;
            try
            {
                switch (words[0])
                {
                    case "quit": return false;
                    // The object is looked up now, so a wrong path is reported before any frame
                    // runs.
                    case "tap": var target = Need(rest); events = () => Tap(target); break;
                    // The slider and number are checked now, but the value is set inside the
                    // frame, where the slider's onValueChanged listeners from SceneBuilder react
                    // to it.
                    case "slider": var slider = Need(words[1]).GetComponent<Slider>() ?? throw new ArgumentException("no slider " + words[1]); var value = Number(words[2]); events = () => slider.value = value; break;
                    // The key stays down for exactly one frame, because Input.Clear runs after
                    // that frame.
                    case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
                    // Drag and pinch run their own frames, so they return before the shared frame.
                    case "drag": Drag(Need(words[1]), Number(words[2]), Number(words[3])); return true;
                    case "pinch": Pinch(Number(words[1])); return true;
                    case "android":
                        // A limit of four parts leaves the rest of the line whole in the fourth;
                        // "android Manager Do 1 2" gives object "Manager", method "Do" and
                        // argument "1 2".
                        var message = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
                        events = () => Android(message[1], message[2], message.Length > 3 ? message[3] : "");
                        break;
                    case "network":
                        // Any word other than "off" switches the network back on.
                        Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    case "tilt":
                        // The Y angle is always set to 0, and Z is 0 when it is not given.
                        Find("ARCamera").transform.localEulerAngles = new Vector3(Number(words[1]), 0, words.Length > 2 ? Number(words[2]) : 0);
                        break;
                    case "arinit": VuforiaRuntime.Instance.initResult = (VuforiaUnity.InitError)Enum.Parse(typeof(VuforiaUnity.InitError), words[1]); break;
                    // Seconds become frames at the fixed step; 1.5 seconds with a deltaTime of
                    // 0.02 runs 75 frames.
                    case "wait": Frames((int)Math.Round(Number(words[1]) / Time.deltaTime)); return true;
                    case "show": Show(Need(rest).transform, 0); return true;
                    default: output.WriteLine(Help); return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is NullReferenceException)
            {
                output.WriteLine("? " + line.Trim() + ": " + e.Message);
                return true;
            }
            // Errors inside the command's action are logged instead of thrown, so the session goes
            // on; TargetInvocationException, which Android's reflective Invoke wraps errors in, is
            // unwrapped first.
            PlayerLoop.Frame(() =>
            {
                try { events?.Invoke(); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                catch (Exception e) { Debug.LogException(e); }
            });
            // Keys and touches last only for the frame they were given in.
            Input.Clear();
            return true;
        }

        /// <summary>
        /// Invariant culture, so "1.5" parses the same in every locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        // An object by path: its root's name, then the children's, shown or not.
        public static GameObject Find(string path)
        {
            // The path is split only at its first slash; the part after it goes to Transform.Find,
            // which also finds inactive children.
            var parts = path.Split(new[] { '/' }, 2);
            // Several roots may share a name; the first one under which the whole path resolves is
            // used.
            foreach (var root in PlayerLoop.Roots.Where(t => t.name == parts[0]))
            {
                var t = parts.Length == 1 ? root : root.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// The ArgumentException is caught by Run's filter and printed as "? line: no object PATH".
        /// </summary>
        GameObject Need(string path) => Find(path) ?? throw new ArgumentException("no object " + path);

        void Tap(GameObject target)
        {
            // Inactive objects get no tap, only a note.
            if (!target.activeInHierarchy) { output.WriteLine("(" + target.name + " is not shown)"); return; }
            // As Unity's event system: only a canvas with a GraphicRaycaster passes clicks to its objects.
            var canvas = target.transform;
            while (canvas != null && canvas.GetComponent<Canvas>() == null) canvas = canvas.parent;
            // The nearest Canvas above the target decides, so an object under a nested Canvas
            // without a GraphicRaycaster gets no clicks even when an outer canvas has one.
            if (canvas == null || canvas.GetComponent<GraphicRaycaster>() == null) { output.WriteLine("(" + target.name + " gets no clicks: its canvas has no GraphicRaycaster)"); return; }
            var data = new PointerEventData(EventSystem.current) { position = ScreenPoint(target) };
            // Only click handlers on the target itself are called, not those on its parents.
            foreach (var handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
        }

        /// <summary>
        /// The offset from the topmost ancestor, added to the screen's centre; on 1080×1920, an
        /// offset of (100, -50) gives (640, 910).
        /// </summary>
        static Vector2 ScreenPoint(GameObject target)
        {
            var canvas = target.transform;
            while (canvas.parent != null) canvas = canvas.parent;
            var p = target.transform.position - canvas.position;
            return new Vector2(Screen.width / 2f + p.x, Screen.height / 2f + p.y);
        }

        /// <summary>
        /// Runs steps + 2 frames: Began, one Moved frame per step, and Ended; a drag of 100 px in
        /// five steps moves 20 px a frame. The mouse flags are set alongside the touches.
        /// </summary>
        void Drag(GameObject start, float dx, float dy, int steps = 5)
        {
            var p = ScreenPoint(start);
            var delta = new Vector2(dx / steps, dy / steps);
            Touches(TouchPhase.Began, p, Vector2.zero);
            Input.mouseDown = true;
            PlayerLoop.Frame();
            for (int i = 0; i < steps; i++)
            {
                p = p + delta;
                Touches(TouchPhase.Moved, p, delta);
                PlayerLoop.Frame();
            }
            Touches(TouchPhase.Ended, p, Vector2.zero);
            Input.mouseUp = true;
            PlayerLoop.Frame();
            Input.Clear();
        }

        /// <summary>
        /// The arguments come in pairs, a position and then its delta, one pair per finger; each
        /// call replaces all earlier touches.
        /// </summary>
        static void Touches(TouchPhase phase, params Vector2[] positionsAndDeltas)
        {
            Input.Clear();
            for (int i = 0; i < positionsAndDeltas.Length; i += 2)
                Input.touches.Add(new Touch { phase = phase, position = positionsAndDeltas[i], deltaPosition = positionsAndDeltas[i + 1] });
        }

        /// <summary>
        /// Two fingers start 200 px apart on the screen's middle row. Each step moves each finger
        /// pixels/steps/2 outward, so the gap changes by pixels in all; "pinch 100" takes 200 to
        /// 300 at 10 px a finger per step. The fingers end by vanishing, with no Ended phase.
        /// </summary>
        void Pinch(float pixels, int steps = 5)
        {
            var center = new Vector2(Screen.width / 2f, Screen.height / 2f);
            float half = 100;
            Touches(TouchPhase.Began, new Vector2(center.x - half, center.y), Vector2.zero, new Vector2(center.x + half, center.y), Vector2.zero);
            PlayerLoop.Frame();
            for (int i = 0; i < steps; i++)
            {
                half += pixels / steps / 2;
                var d = new Vector2(pixels / steps / 2, 0);
                Touches(TouchPhase.Moved, new Vector2(center.x - half, center.y), new Vector2(-d.x, 0), new Vector2(center.x + half, center.y), d);
                PlayerLoop.Frame();
            }
            Input.Clear();
            PlayerLoop.Frame();
        }

        // UnitySendMessage for one argument; a method of more takes the words of the argument in order.
        void Android(string objectName, string method, string argument)
        {
            // GameObject.Find finds only active objects, unlike Host.Find.
            var target = GameObject.Find(objectName);
            if (target == null) { output.WriteLine("(no object " + objectName + " to receive " + method + ")"); return; }
            // The first MonoBehaviour, in component order, with an instance method of that name,
            // public or not.
            var (behaviour, m) = target.GetComponents<MonoBehaviour>()
                .Select(b => (b, b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)))
                .FirstOrDefault(c => c.Item2 != null);
            // With more than one parameter, the argument's words are passed as strings, one per
            // parameter in order; otherwise SendMessage passes the whole string.
            if (m != null && m.GetParameters().Length > 1)
                m.Invoke(behaviour, argument.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Cast<object>().ToArray());
            else
                target.SendMessage(method, argument);
        }

        /// <summary>
        /// Prints one line per object, indented two spaces per level, then recurses into every
        /// child, hidden or not; "[hidden]" reflects only the object's own active flag.
        /// </summary>
        void Show(Transform t, int depth)
        {
            var go = t.gameObject;
            var s = new StringBuilder(new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " [hidden]"));
            if (!(t is RectTransform))
                s.Append(" pos=" + t.localPosition + " rot=" + t.localEulerAngles + " scale=" + t.localScale);
            else
            {
                // A UI object's place and turn, where they are not zero.
                if (t.localPosition.ToString() != "(0, 0, 0)") s.Append(" pos=" + t.localPosition);
                // Compared through ToString, so values that round to zero in that text are left
                // out.
                if (t.localEulerAngles.ToString() != "(0, 0, 0)") s.Append(" rot=" + t.localEulerAngles);
            }
            // Each component matches only its first case, so order matters: a disabled Camera
            // falls through to the Behaviour case and prints "[Camera off]", and an enabled,
            // interactable Button prints nothing.
            foreach (var c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text text: s.Append(" text=\"" + text.text + "\""); break;
                    case Slider slider: s.Append(" value=" + slider.value); break;
                    case Button button when !button.interactable: s.Append(" [not interactable]"); break;
                    case Image image when image.sprite != null: s.Append(" sprite=" + image.sprite.name); break;
                    case RawImage raw when raw.texture != null: s.Append(" texture=" + raw.texture.name); break;
                    case CanvasGroup group: s.Append(" alpha=" + group.alpha); break;
                    case Canvas canvas: s.Append(" order=" + canvas.sortingOrder); break;
                    case CanvasScaler scaler: s.Append(" match=" + scaler.matchWidthOrHeight.ToString("0.###", CultureInfo.InvariantCulture)); break;
                    case Camera camera when camera.enabled: s.Append(" fov=" + camera.fieldOfView.ToString("0.###", CultureInfo.InvariantCulture)); break;
                    case Skybox sky: s.Append(" sky=" + sky.material.GetFloat("_Rotation").ToString("0.###", CultureInfo.InvariantCulture)); break;
                    case Behaviour b when !b.enabled: s.Append(" [" + b.GetType().Name + " off]"); break;
                    case SkinnedMeshRenderer r:
                        s.Append(" materials=" + string.Join(",", r.materials.Select(m => m.mainTexture?.name ?? "-")));
                        var mesh = r.sharedMesh;
                        // Only shapes with a weight other than zero are listed, for example
                        // "shapes:weight.plus=35".
                        var weights = Enumerable.Range(0, mesh.blendShapeCount).Where(i => r.GetBlendShapeWeight(i) != 0)
                            .Select(i => mesh.GetBlendShapeName(i) + "=" + r.GetBlendShapeWeight(i).ToString("0.##", CultureInfo.InvariantCulture));
                        if (weights.Any()) s.Append(" shapes:" + string.Join(",", weights));
                        break;
                }
            }
            output.WriteLine(s);
            foreach (Transform child in t) Show(child, depth + 1);
        }

        public void Dispose()
        {
            Debug.logged -= Print;
            AndroidJavaObject.called -= OnAndroidCall;
            Server.Dispose();
            // An IOException while deleting is ignored, so Dispose still finishes after the
            // unhooking and the server's shutdown.
            try { Directory.Delete(dataFolder, true); } catch (IOException) { }
        }
    }
}
