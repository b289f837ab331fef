/*
 * A null-checked holder for a native device instance pointer. Its subclass exposes the instance's
 * device class and MIDI automation map as wrappers created once in the constructor.
 */
using audio;

namespace Audio {
	public class NativeDeviceInstance {
		public unsafe IDeviceInstance* m_pNative;
		public unsafe NativeDeviceInstance(IDeviceInstance * pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}

    public class DeviceInstance :NativeDeviceInstance
    {
        private MidiAutomationMap m_midiAutomation;
        private DeviceClass m_myClass;

        public unsafe DeviceInstance(IDeviceInstance* p) : base(p)
        {
            // The base constructor has already rejected a null p. A null class pointer makes
            // DeviceClass throw UnmanagedWrapperException here.
            m_myClass = new DeviceClass(p->m_class);
            m_midiAutomation = new MidiAutomationMap(p->m_midiAutomation);
        }

        public DeviceClass Class
        {
          get
          {
              return this.m_myClass;
          }
        }

        public MidiAutomationMap midiAutomation
        {
            get
            {
                return m_midiAutomation;
            }
        }
    }
}
