/*
 * Holds a native MIDI automation map pointer. The pointer constructor rejects null, but the
 * parameterless one leaves the field null without any check.
 */
using audio;

namespace Audio {
	public class NativeMidiAutomationMap {
		public unsafe IMidiAutomationMap* m_pNative;
		public unsafe NativeMidiAutomationMap(IMidiAutomationMap* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
		public unsafe NativeMidiAutomationMap() {
			this.m_pNative = null;
		}
	}
}
