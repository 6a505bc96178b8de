// Stand-in for the engine's player loop (not an engine type): the scene list, Awake/Start, the
// frame (FixedUpdate -> physics and contact messages -> Update -> coroutines -> LateUpdate),
// coroutines, message calls by reflection, and the resets a new scene needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene's objects and behaviours, a per-type-and-name cache of message methods found
    /// by reflection, and the running coroutines. Each coroutine is a stack of nested enumerators,
    /// advanced until one yields a value to wait on. A caller makes the objects, may call Begin or
    /// leave it to the first Step, and then steps frames. Reset and ResetStatics clear this shared
    /// state before a new scene.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static double fixedBacklog;

        // Real seconds per frame; a frame advances game time by frameStep * Time.timeScale.
        public static float frameStep = 0.02f;

        // Every GameObject in the scene, in the order they were made.
        public static IReadOnlyList<GameObject> objects => scene;

        // True once Begin has run: from then on new components get Awake at once.
        public static bool begun { get; private set; }

        public static int frameCount { get; private set; }

        // Empties the scene and resets time, input, random numbers, contacts and coroutines.
        public static void Reset()
        {
            scene.Clear();
            behaviours.Clear();
            routines.Clear();
            begun = false;
            frameCount = 0;
            fixedBacklog = 0;
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            Physics.Reset();
            Application.quitRequested = false;
        }

        // Sets every static field of every type in the assembly back to its initial value: default
        // first, then the type's static initializer is run again (through a small emitted method,
        // since reflection will not run an initializer twice).
        public static void ResetStatics(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
                ConstructorInfo init = type.TypeInitializer;
                if (init == null)
                {
                    continue;
                }
                DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, init);
                il.Emit(OpCodes.Ret);
                try
                {
                    rerun.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    Report(type.Name, ".cctor", e.InnerException ?? e);
                }
            }
        }

        // Runs Awake on every MonoBehaviour made so far, then Start on the enabled ones.
        public static void Begin()
        {
            begun = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                Wake(mb);
            }
            RunStarts();
        }

        // Runs whole frames.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            if (!begun)
            {
                Begin();
            }
            Input.BeginFrame();
            RunStarts();
            float dt = frameStep * Time.timeScale;
            Time.frameDelta = dt;
            Time.frameTime += dt;
            fixedBacklog += dt;
            int steps = 0;
            while (Time.fixedDeltaTime > 0f && fixedBacklog >= Time.fixedDeltaTime - 1e-7 && steps++ < 20)
            {
                fixedBacklog -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            RunStarts();
            CallAll("Update");
            RunRoutines();
            CallAll("LateUpdate");
            Input.EndFrame();
            frameCount++;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.awoken && !mb.started && mb.enabled)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.enabled)
                {
                    Call(mb, message, null);
                }
            }
        }

        // Calls the message on every MonoBehaviour of the object that has it.
        internal static void SendMessage(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Call(mb, message, arg);
                }
            }
        }

        private static void Call(MonoBehaviour mb, string message, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (Exception e)
            {
                Report(mb.GetType().Name, message, e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(flags), m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[(type, name)] = found;
            return found;
        }

        // Prints "exception in <Class>.<Method>: <Type>: <message>" and the first stack line.
        private static void Report(string type, string method, Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine("exception in " + type + "." + method + ": " + e.GetType().Name + ": " + e.Message
                + (where.Length > 0 ? Environment.NewLine + "  " + where : ""));
        }

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitFor;
            public int frame;
            public Coroutine handle = new Coroutine();
        }

        // Runs the coroutine at once up to its first yield.
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(body);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        private static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                // The owner is never checked, so a routine goes on after its object is destroyed
                // or deactivated, unlike Unity, which stops the coroutine then.
                if (!r.handle.done && Ready(r))
                {
                    Advance(r);
                }
            }
            routines.RemoveAll(r => r.handle.done);
        }

        // null (or anything else): next frame; Coroutine and AsyncOperation (a web request): until
        // done.
        private static bool Ready(Routine r)
        {
            switch (r.waitFor)
            {
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // A yielded wait of some seconds therefore resumes after one frame here, while
                // Unity holds it for that much scaled game time.
                default: return frameCount > r.frame;
            }
        }

        private static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Type t = top.GetType();
                    string name = t.Name.StartsWith("<") ? t.Name.Substring(1, t.Name.IndexOf('>') - 1) : t.Name;
                    Report((t.DeclaringType ?? r.owner.GetType()).Name, name, e);
                    break;
                }
                if (!more)
                {
                    r.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.waitFor = y;
                r.frame = frameCount;
                return;
            }
            r.handle.done = true;
        }
    }
}
