/*
 * Holds a native mix input channel pointer, and constructing with null throws
 * UnmanagedWrapperException.
 */
using audio;

namespace Audio {
	public class NativeMixInputChannel {
		public unsafe IMixInputChannel* m_pNative;
		public unsafe NativeMixInputChannel(IMixInputChannel* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}
}
