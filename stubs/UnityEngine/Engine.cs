// Stand-in for the Unity player loop (not the real engine): scenes, the frame loop, the MonoBehaviour life cycle, coroutines, Invoke, SendMessage, Instantiate, Destroy and blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame call advances game time by exactly one step of 1/30 s (times timeScale) and
        /// runs FixedUpdate exactly once, whereas Unity runs FixedUpdate on its own fixed timestep,
        /// zero or several times per frame.
        /// </summary>
        internal const float Step = 1f / 30f;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly stubs = typeof(Engine).Assembly;
        enum Phase { Fixed, Update, End }

        sealed class Invocation { public MonoBehaviour b; public string name; public double at; public float repeat; public bool dead; }

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferDepth, pendingLoad = -1, placeholderDepth;
        internal static int frame;
        internal static double now, real;
        internal static float dt = Step, timeScale = 1f;

        public static List<Exception> Exceptions { get; } = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        public static string CurrentSceneName { get; private set; }
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // ---------- scenes ----------
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        public static void LoadScene(string name) => LoadScene(SceneIndex(name));
        /// <summary>
        /// The scene is swapped inside this call: roots not kept are destroyed, and the new scene's
        /// objects are built and woken before it returns, whereas Unity's LoadScene takes effect at
        /// the next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (GameObject r in roots.ToArray()) if (!r.keep) DestroyNow(r);
            CurrentSceneName = scenes[index].name;
            deferDepth++;
            try { scenes[index].build?.Invoke(); }
            catch (Exception e) { Report(e); }
            finally { EndDefer(); }
            foreach (AsyncOperation op in loadOps) op.done = true;
            loadOps.Clear();
        }
        internal static void ScheduleLoad(int index, AsyncOperation op)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); if (op != null) op.done = true; return; }
            pendingLoad = index;
            if (op != null) loadOps.Add(op);
        }

        // ---------- frame loop ----------
        public static void Frame()
        {
            if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; LoadScene(i); }
            frame++;
            dt = Step * timeScale;
            now += dt;
            real += Step;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            }
            Tick("FixedUpdate");
            Resume(Phase.Fixed);
            Tick("Update");
            RunInvokes();
            Resume(Phase.Update);
            Tick("LateUpdate");
            Resume(Phase.End);
            for (int i = 0; i < destroyQueue.Count; i++) DestroyNow(destroyQueue[i]);
            destroyQueue.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(c => c.done);
            invokes.RemoveAll(v => v.dead);
        }
        static void Tick(string method)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.live && b.started && !b.destroyed) Call(b, method);
            }
        }
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }
        // 按游戏时间跑帧; timeScale 为 0 时最多跑同样多的真实帧
        public static void RunFor(float seconds)
        {
            double end = now + seconds - 1e-4;
            int minFrames = (int)Math.Ceiling(seconds / Step - 1e-3);
            for (int f = 0; now < end && !(f >= minFrames && timeScale <= 0); f++) Frame();
        }
        // 应用切到后台 (true) 或回到前台 (false): 像 Unity 播放器一样把 OnApplicationPause 发给所有激活的对象
        public static void ApplicationPause(bool paused)
        {
            foreach (GameObject r in roots.ToArray()) Send(r, "OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver, true);
        }
        public static void Reset()
        {
            foreach (GameObject g in AllObjects()) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            roots.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); pending.Clear(); loadOps.Clear(); scenes.Clear();
            Resources.cache.Clear();
            deferDepth = 0; pendingLoad = -1; placeholderDepth = 0; frame = 0; now = real = 0; dt = Step; timeScale = 1f;
            lock (Exceptions) Exceptions.Clear();
            QuitRequested = false;
            CurrentSceneName = null;
        }
        public static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r, list);
            return list;
        }
        static void Walk(GameObject g, List<GameObject> list)
        {
            if (!Object.Alive(g)) return;
            list.Add(g);
            foreach (Transform k in g.tr.kids.ToArray()) Walk(k.go, list);
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            lock (Exceptions) Exceptions.Add(e);
            string at = e.StackTrace?.Split('\n')[0].Trim();
            Debug.Write("[Exception] ", e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
        }

        // ---------- life cycle ----------
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(All))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (argc < 0 || m.GetParameters().Length == argc)) { found = m; break; }
                if (found != null) break;
            }
            return methods[key] = found;
        }
        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            if (m != null) Call(b, m, null);
        }
        static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(b, args) is IEnumerator e) StartCoroutine(b, e, m.Name);
            }
            catch (Exception e) { Report(e); }
        }

        // 唤醒/启用/停用的状态跟着 activeInHierarchy 与 enabled 走
        internal static void Refresh(MonoBehaviour b)
        {
            GameObject g = b.go;
            if (g == null || b.destroyed) return;
            if (b.deferred || !g.activeInHierarchy)
            {
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                if (!g.activeInHierarchy) StopCoroutines(b, null);
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                if (!b.filled) Fill(b);
                Call(b, "Awake");
                Refresh(b);
                return;
            }
            if (b.en && !b.live) { b.live = true; Call(b, "OnEnable"); }
            else if (!b.en && b.live) { b.live = false; Call(b, "OnDisable"); }
        }
        internal static void RefreshTree(GameObject g)
        {
            foreach (GameObject x in Tree(g))
                foreach (Component c in x.comps.ToArray())
                    if (c is MonoBehaviour b) Refresh(b);
        }
        static List<GameObject> Tree(GameObject g)
        {
            var list = new List<GameObject>();
            Walk(g, list);
            return list;
        }
        static void EndDefer()
        {
            if (--deferDepth > 0) return;
            deferDepth++;
            for (int i = 0; i < pending.Count; i++)
            {
                MonoBehaviour b = pending[i];
                if (!b.filled && !b.destroyed && b.go.InScene) Fill(b);
            }
            deferDepth--;
            MonoBehaviour[] list = pending.ToArray();
            pending.Clear();
            foreach (MonoBehaviour b in list) b.deferred = false;
            foreach (MonoBehaviour b in list) Refresh(b);
        }

        internal static Component AddComponent(GameObject g, Type t)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) { Debug.LogError("AddComponent: " + t + " is not a component type"); return null; }
            if (t == typeof(Transform)) return g.tr;
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && g.Find(r.m_Type0) == null) AddComponent(g, r.m_Type0);
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (Exception e) { Report(e); return null; }
            Attach(c, g);
            return c;
        }
        static void Attach(Component c, GameObject g)
        {
            c.go = g;
            g.comps.Add(c);
            if (!(c is MonoBehaviour b) || !g.InScene) return;
            b.depth = placeholderDepth;
            behaviours.Add(b);
            if (deferDepth > 0) { b.deferred = true; pending.Add(b); }
            else Refresh(b);
        }

        // ---------- blank placeholders ----------
        internal static GameObject BlankChild(Transform parent, string name)
        {
            var g = new GameObject(name, true) { blank = true };
            g.asset = false;
            g.tr.SetParentRaw(parent);
            return g;
        }
        static bool IsObj(Type t) => typeof(Object).IsAssignableFrom(t);
        // 序列化的普通类 (AnimationCurve, 游戏里标了 [Serializable] 的类): Unity 的检视面板里从不为 null
        static bool IsSerializableClass(Type t) => t == typeof(AnimationCurve) || t.IsClass && !IsObj(t) && t.GetConstructor(Type.EmptyTypes) != null
            && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        /// <summary>
        /// Unity leaves an unassigned reference field null; this stub fills each null public or
        /// [SerializeField] field with a placeholder, and stops at placeholder depth 8 so
        /// placeholders that need placeholders of their own cannot nest without end.
        /// </summary>
        static void Fill(MonoBehaviour b)
        {
            b.filled = true;
            if (b.depth >= 8) return;
            for (Type t = b.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (f.IsDefined(typeof(HideInInspector), false) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(b) != null) continue;
                    object p = Placeholder(f.FieldType, f.Name, b);
                    if (p != null) f.SetValue(b, p);
                }
        }
        static object Placeholder(Type ft, string name, MonoBehaviour owner)
        {
            if (ft.IsArray) return ft.GetArrayRank() == 1 && (IsObj(ft.GetElementType()) || IsSerializableClass(ft.GetElementType())) ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return IsObj(ft.GetGenericArguments()[0]) || IsSerializableClass(ft.GetGenericArguments()[0]) ? Activator.CreateInstance(ft) : null;
            if (IsSerializableClass(ft)) return ft == typeof(AnimationCurve) ? new AnimationCurve() : Activator.CreateInstance(ft);
            if (!IsObj(ft) || ft.IsAbstract || ft == typeof(Object) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) return null;
            bool isComp = typeof(Component).IsAssignableFrom(ft);
            if (isComp && ft.Assembly != stubs)
            {
                // 场景里恰好有一个这种组件时用它
                MonoBehaviour one = null;
                int n = 0;
                foreach (MonoBehaviour x in behaviours)
                    if (!x.destroyed && ft.IsInstanceOfType(x) && x.go.InScene) { one = x; n++; }
                // Unity does no such scene search and would leave the field null.
                if (n == 1) return one;
            }
            // Otherwise a new blank child of the owner, named after the field, is made and, for a
            // component type, given that component; no such object would exist in Unity.
            if (ft == typeof(GameObject) || isComp)
            {
                GameObject child = BlankChild(owner.go.tr, name);
                if (ft == typeof(GameObject)) return child;
                if (ft == typeof(Transform)) return child.tr;
                int save = placeholderDepth;
                placeholderDepth = owner.depth + 1;
                try { return AddComponent(child, ft); }
                finally { placeholderDepth = save; }
            }
            try { var o = (Object)Activator.CreateInstance(ft, true); o.name = name; return o; }
            catch (Exception) { return null; }
        }

        // ---------- Instantiate ----------
        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object o = original.CloneAsset();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            deferDepth++;
            try
            {
                copy = CloneTree(src, null, map);
                copy.name = src.name + "(Clone)";
                if (pos != null) copy.tr.position = pos.Value;
                if (rot != null) copy.tr.rotation = rot.Value;
                foreach (var kv in map)
                    if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            }
            finally { EndDefer(); }
            return original is Component oc ? map[oc] : copy;
        }
        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, parent != null) { selfActive = s.selfActive, layer = s.layer, tag = s.tag, blank = s.blank };
            g.asset = false;
            if (parent != null) g.tr.SetParentRaw(parent);
            map[s] = g;
            map[s.tr] = g.tr;
            g.tr.localPosition = s.tr.localPosition;
            g.tr.localRotation = s.tr.localRotation;
            g.tr.localScale = s.tr.localScale;
            foreach (Component c in s.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = n;
                Attach(n, g);
            }
            foreach (Transform k in s.tr.kids.ToArray()) CloneTree(k.go, g.tr, map);
            return g;
        }
        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
        static bool SerializableType(Type t) => !typeof(Delegate).IsAssignableFrom(t) && (
            t.IsPrimitive || t.IsEnum || t == typeof(string) || IsObj(t) || t.Assembly == stubs
            || t.IsArray && t.GetArrayRank() == 1 && SerializableType(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0])
            || !t.IsGenericType && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false));
        // 游戏脚本: 复制可序列化的字段; 替身 (stubs) 组件: 复制全部字段
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).en = sb.en;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                CopyLevel(t, src, dst, map, t.Assembly == stubs, 0);
        }
        static void CopyLevel(Type t, object src, object dst, Dictionary<Object, Object> map, bool all, int depth)
        {
            foreach (FieldInfo f in t.GetFields(All))
            {
                if (f.IsStatic || f.IsInitOnly || f.IsLiteral || !(all ? SerializableType(f.FieldType) || f.FieldType.IsValueType : Serialized(f))) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(CopyValue(x, map, depth));
                    return nl;
            }
            Type t = v.GetType();
            // An object whose class comes from the stubs' own assembly is handed to the clone by
            // reference, while Unity's Instantiate gives the clone its own copy of serialized
            // plain classes.
            if (t.IsValueType || t.Assembly == stubs || depth >= 7) return v;
            object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (Type x = t; x != null && x != typeof(object); x = x.BaseType) CopyLevel(x, v, n, map, false, depth + 1);
            return n;
        }

        // ---------- Destroy ----------
        internal static void Destroy(Object o)
        {
            if (Object.Alive(o) && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }
        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                List<GameObject> all = Tree(g);
                foreach (GameObject x in all)
                    foreach (Component c in x.comps.ToArray())
                        if (c is MonoBehaviour b && b.live) { b.live = false; Call(b, "OnDisable"); }
                foreach (GameObject x in all)
                    foreach (Component c in x.comps.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
                g.tr.SetParentRaw(null);
                roots.Remove(g);
                foreach (GameObject x in all)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) { c.destroyed = true; if (c is MonoBehaviour b) Forget(b); }
                }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed: " + o.name);
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    Forget(b);
                }
                c.destroyed = true;
                c.go?.comps.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Forget(MonoBehaviour b)
        {
            StopCoroutines(b, null);
            CancelInvoke(b, null);
        }

        // ---------- SendMessage ----------
        internal static int sending;   // SendMessage 派发的层数 (GUI.Button 只在派发之中按下)
        internal static void Send(GameObject g, string name, object value, SendMessageOptions options, bool broadcast)
        {
            sending++;
            try { SendNow(g, name, value, options, broadcast); }
            finally { sending--; }
        }
        static void SendNow(GameObject g, string name, object value, SendMessageOptions options, bool broadcast)
        {
            bool any = false;
            foreach (GameObject x in broadcast ? Tree(g) : new List<GameObject> { g })
            {
                if (!x.activeInHierarchy) continue;
                foreach (Component c in x.comps.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    MethodInfo m1 = Method(b.GetType(), name, 1), m0 = Method(b.GetType(), name, 0);
                    if (m1 == null && m0 == null) continue;
                    any = true;
                    Type pt = m1?.GetParameters()[0].ParameterType;
                    if (m1 != null && (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))) Call(b, m1, new[] { value });
                    else if (m0 != null) Call(b, m0, null);
                    else Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": calling function " + name + " with the wrong type of argument");
                }
            }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (b.go == null || !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = b, name = name };
            co.stack.Push(e);
            routines.Add(co);
            Step1(co);
            return co;
        }
        static void Step1(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator sub) { co.stack.Push(sub); continue; }
                co.wait = y;
                co.yieldFrame = frame;
                if (y is WaitForSeconds w) co.until = now + w.seconds - 1e-5;
                return;
            }
        }
        static void Resume(Phase phase)
        {
            int n = routines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = routines[i];
                if (!co.done && Ready(co, phase)) Step1(co);
            }
        }
        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.wait)
            {
                case WaitForFixedUpdate _: return phase == Phase.Fixed && co.yieldFrame < frame;
                case WaitForEndOfFrame _: return phase == Phase.End;
                case WaitForSeconds _: return phase == Phase.Update && co.yieldFrame < frame && now >= co.until;
                case AsyncOperation a: return phase == Phase.Update && a.done;
                case Coroutine c: return phase == Phase.Update && c.done;
                default: return phase == Phase.Update && co.yieldFrame < frame;
            }
        }
        internal static void StopCoroutines(MonoBehaviour b, string name)
        {
            foreach (Coroutine co in routines)
                if (co.owner == (object)b && (name == null || co.name == name)) co.done = true;
        }

        // ---------- Invoke ----------
        internal static void Invoke(MonoBehaviour b, string name, float time, float repeat) =>
            invokes.Add(new Invocation { b = b, name = name, at = now + time - 1e-5, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour b, string name)
        {
            foreach (Invocation v in invokes)
                if (v.b == (object)b && (name == null || v.name == name)) v.dead = true;
        }
        internal static bool IsInvoking(MonoBehaviour b, string name) =>
            invokes.Exists(v => !v.dead && v.b == (object)b && (name == null || v.name == name));
        static void RunInvokes()
        {
            int n = invokes.Count;
            for (int i = 0; i < n; i++)
            {
                Invocation v = invokes[i];
                if (v.dead || v.at > now) continue;
                if (!Object.Alive(v.b)) { v.dead = true; continue; }
                if (v.repeat > 0) v.at += v.repeat; else v.dead = true;
                MethodInfo m = Method(v.b.GetType(), v.name, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + v.b.GetType().Name + "." + v.name + " couldn't be called.");
                else Call(v.b, m, null);
            }
        }
    }
}
