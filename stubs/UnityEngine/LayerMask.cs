// Stand-in for the Unity engine's LayerMask and the project's layer settings: the engine's
// built-in layers and the game's own layers (the names src asks for), numbered from 8 as the
// editor numbers user layers.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            string[] user =
            {
                "UI_0", "UI_1", "UI_2", "UI_Scroll", "FrontCamera", "UnitSelect", "AtkSoldier", "DefSoldier",
                "AtkSoldierSensor", "DefSoldierSensor", "AtkDoctorSensor", "DefDoctorSensor", "BuildingObstacle", "BuildingSensor",
            };
            Array.Copy(user, 0, names, 8, user.Length);
        }

        private int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        /// <summary>The layer's number, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : Array.IndexOf(names, layerName);
        }

        /// <summary>The layer's name, or "" for an unnamed or out-of-range layer.</summary>
        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l != -1) m |= 1 << l;
            }
            return m;
        }
    }
}
