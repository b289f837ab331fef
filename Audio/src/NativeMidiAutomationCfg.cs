/*
 * A null-checked holder for a native MIDI automation config pointer. MidiAutomation only forwards
 * the pointer to it, so passing null still throws.
 */
using audio;

namespace Audio {
	public class NativeMidiAutomationCfg {
		public unsafe IMidiAutomationCfg* m_pNative;
		public unsafe NativeMidiAutomationCfg(IMidiAutomationCfg* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}

    /// <summary>
    /// One entry of a MidiAutomationMap.
    /// </summary>
    public class MidiAutomation : NativeMidiAutomationCfg
    {
        public unsafe MidiAutomation(IMidiAutomationCfg* p) : base(p) { }
    }
}
