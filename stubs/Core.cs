// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core): only the math types the game names.
namespace Sce.PlayStation.Core
{
	public struct Vector4
	{
		public float X, Y, Z, W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x; Y = y; Z = z; W = w;
		}
	}

	public struct Matrix4
	{
	}
}

namespace Sce.PlayStation.Core.Environment
{
	// Stand-in for the PSM runtime's system events: there is no host to ask, so nothing is pending.
	public static class SystemEvents
	{
		public static void CheckEvents()
		{
		}
	}
}
