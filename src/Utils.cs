using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Vector helpers for movement.
    /// </summary>
    static class Utils
    {
        /// <summary>
        /// Unit vector in the direction of v; a zero vector stays zero.
        /// </summary>
        public static Vector2f Normalize(Vector2f v)
        {
            float length = MathF.Sqrt(v.X * v.X + v.Y * v.Y);
            if (length == 0)
                return v;
            return v / length;
        }

        public static float Distance(Vector2f a, Vector2f b)
        {
            return MathF.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }
    }
}
