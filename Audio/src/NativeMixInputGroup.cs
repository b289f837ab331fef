/*
 * Holds a native mix input group pointer and throws UnmanagedWrapperException on null.
 */
using audio;

namespace Audio {
	public class NativeMixInputGroup {
		public unsafe IMixInputGroup* m_pNative;
		public unsafe NativeMixInputGroup(IMixInputGroup* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}
}
