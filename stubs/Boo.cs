// Stand-in for Boo's runtime (Boo.Lang, not served by NuGet): the one operator that the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Joins the two operands as text.</summary>
		public static object op_Addition(object lhs, object rhs) { return string.Concat(lhs, rhs); }
	}
}
