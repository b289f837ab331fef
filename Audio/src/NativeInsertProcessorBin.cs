/*
 * Holds a native insert processor bin pointer, and construction throws UnmanagedWrapperException
 * when given null.
 */
using audio;

namespace Audio {
	public class NativeInsertProcessorBin {
		public unsafe IInsertProcessorBin* m_pNative;
		public unsafe NativeInsertProcessorBin(IInsertProcessorBin* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}
}
