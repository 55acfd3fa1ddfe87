// Stand-in for the Unity engine's GL and GUI immediate-mode drawing: nothing is drawn. GL still
// checks that the calls pair up as the engine requires.
using System;

namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;
        public const int LINES = 1;

        private static int matrixDepth;
        private static int mode = -1;

        public static void PushMatrix() { matrixDepth++; }

        public static void PopMatrix()
        {
            if (matrixDepth == 0) throw new InvalidOperationException("Matrix stack empty");
            matrixDepth--;
        }

        public static void LoadPixelMatrix() { }

        public static void Begin(int mode) { GL.mode = mode; }

        public static void End() { mode = -1; }

        public static void Color(Color c) { }

        public static void Vertex3(float x, float y, float z) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
