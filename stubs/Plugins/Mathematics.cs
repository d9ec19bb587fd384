// Stand-in for Unity.Mathematics: the math functions and the quaternion the game calls.
#pragma warning disable CS8981 // math and quaternion are lower-case, as the library names them
namespace Unity.Mathematics
{
    public static class math
    {
        public static double sqrt(double x) => System.Math.Sqrt(x);
        public static double min(double x, double y) => x < y ? x : y;
    }

    public struct quaternion
    {
        readonly float x, y, z, w;
        quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static readonly quaternion identity = new quaternion(0f, 0f, 0f, 1f);

        /// <summary>Passed where a UnityEngine.Quaternion goes, as Unity converts it.</summary>
        public static implicit operator UnityEngine.Quaternion(quaternion q) => new UnityEngine.Quaternion(q.x, q.y, q.z, q.w);
    }
}
