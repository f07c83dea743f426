// Stand-in for UnityEngine.Random (headless engine stub). Seeded with a fixed seed so runs repeat.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random(12345);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>0..1 inclusive.</summary>
		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

		/// <summary>min..max inclusive.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>min..max-1; min when max &lt;= min.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		public static Vector2 insideUnitCircle
		{
			get
			{
				double ang = rng.NextDouble() * Math.PI * 2.0, rad = Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(Math.Cos(ang) * rad), (float)(Math.Sin(ang) * rad));
			}
		}
	}
}
