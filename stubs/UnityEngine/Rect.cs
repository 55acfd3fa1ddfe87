// Stand-in for the Unity engine's Rect: an axis-aligned rectangle given by position and size.
using System;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        private float m_x, m_y, m_w, m_h;

        public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_w = width; m_h = height; }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public float x { get { return m_x; } set { m_x = value; } }
        public float y { get { return m_y; } set { m_y = value; } }
        public float width { get { return m_w; } set { m_w = value; } }
        public float height { get { return m_h; } set { m_h = value; } }
        /// <summary>
        /// Read-only in this stub; Unity's Rect.center can also be set, which moves the rect so
        /// that its middle lands on the value.
        /// </summary>
        public Vector2 center { get { return new Vector2(m_x + m_w / 2f, m_y + m_h / 2f); } }

        public float xMin { get { return m_x; } set { float old = xMax; m_x = value; m_w = old - m_x; } }
        public float yMin { get { return m_y; } set { float old = yMax; m_y = value; m_h = old - m_y; } }
        public float xMax { get { return m_x + m_w; } set { m_w = value - m_x; } }
        public float yMax { get { return m_y + m_h; } set { m_h = value - m_y; } }

        /// <summary>Whether the point lies inside: the min edges count, the max edges do not.</summary>
        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public bool Contains(Vector3 point) { return Contains(new Vector2(point.x, point.y)); }

        /// <summary>Whether the two rectangles share some area (touching edges do not count).</summary>
        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        /// <summary>As Overlaps; with allowInverse, a rect of negative width or height counts as the
        /// rect it spans.</summary>
        public bool Overlaps(Rect other, bool allowInverse)
        {
            Rect self = this;
            if (allowInverse)
            {
                self = Ordered(self);
                other = Ordered(other);
            }
            return self.Overlaps(other);
        }

        private static Rect Ordered(Rect r)
        {
            if (r.m_w < 0f) { r.m_x += r.m_w; r.m_w = -r.m_w; }
            if (r.m_h < 0f) { r.m_y += r.m_h; r.m_h = -r.m_h; }
            return r;
        }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }

        public bool Equals(Rect o) { return m_x.Equals(o.m_x) && m_y.Equals(o.m_y) && m_w.Equals(o.m_w) && m_h.Equals(o.m_h); }
        public override bool Equals(object o) { return o is Rect && Equals((Rect)o); }
        public override int GetHashCode() { return m_x.GetHashCode() ^ (m_w.GetHashCode() << 2) ^ (m_y.GetHashCode() >> 2) ^ (m_h.GetHashCode() >> 1); }

        public override string ToString()
        {
            return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", m_x.ToString("F2"), m_y.ToString("F2"), m_w.ToString("F2"), m_h.ToString("F2"));
        }
    }
}
