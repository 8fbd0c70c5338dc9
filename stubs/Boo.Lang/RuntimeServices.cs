// Stand-in for the Boo language runtime, which the minimap's converted code calls to join
// strings.
namespace Boo.Lang.Runtime {

	public static class RuntimeServices {
		public static string op_Addition (string lhs, string rhs) {
			return lhs + rhs;
		}
	}
}
