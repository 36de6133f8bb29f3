/*
 * Declares System.Action as a delegate with no parameters and no result.
 */
using System;

namespace System {
	public delegate void Action();
}
