/*
 * Holds a native mixer pointer and throws UnmanagedWrapperException if it is null.
 */
using audio;

namespace Audio {
	public class NativeMixer {
		public unsafe IMixer* m_pNative;
		public unsafe NativeMixer(IMixer* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}
}
