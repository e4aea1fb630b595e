// Stand-in only: the host part of the engine stand-in, for whatever plays the engine (the example, a
// test). It runs the frame loop that the engine would run: Start, Update and the coroutines.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float DeltaTime = 1f / 60f;
        private static KeyCode? pending;
        internal static KeyCode? pressed;

        public static int FrameCount { get; private set; }
        public static double Time => FrameCount / 60.0;

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            FrameCount++;
            pressed = pending;
            pending = null;
            foreach (var behaviour in Scene.behaviours.ToList().Where(b => b.running && !b.started))
            {
                behaviour.started = true;
                Scene.Call(behaviour, "Start");
            }
            foreach (var behaviour in Scene.behaviours.ToList().Where(b => b.running && b.started))
                Scene.Call(behaviour, "Update");
            foreach (var behaviour in Scene.behaviours.ToList())
                foreach (var coroutine in behaviour.coroutines.ToList())
                    if (behaviour.coroutines.Contains(coroutine) && behaviour.Ready(coroutine)) behaviour.Advance(coroutine);
            pressed = null;
        }

        /// <summary>Runs frames until that much time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Makes Input.GetKeyDown(key) true during the next frame.</summary>
        public static void Press(KeyCode key) => pending = key;
    }
}
