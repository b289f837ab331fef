/*
 * Holds a native automation notification pointer and throws UnmanagedWrapperException at
 * construction if it is null.
 */
using audio;

namespace Audio {
	public class NativeAutomationNotification {
		public unsafe CAutomationNotification* m_pNative;
		public unsafe NativeAutomationNotification(CAutomationNotification* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}
}
