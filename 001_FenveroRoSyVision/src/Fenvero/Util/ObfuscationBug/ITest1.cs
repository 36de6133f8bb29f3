/*
 * Interface declaring two parameterless void methods for implementers to provide.
 */
using System.Reflection;

namespace Fenvero.Util.ObfuscationBug {
    public interface ITest1 {
		void testMethod();

		[Obfuscation(Feature = "renaming")]
		void ObTest1();
	}
}
