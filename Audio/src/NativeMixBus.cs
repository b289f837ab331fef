/*
 * Holds a native mix bus pointer and throws UnmanagedWrapperException if it is null.
 */
using audio;
namespace Audio {
	public class NativeMixBus {
		public unsafe IMixBus* m_pNative;
		public unsafe NativeMixBus(IMixBus* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}
}
