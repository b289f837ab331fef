/*
 * A null-checked holder for a native device class pointer, plus a subclass that copies the
 * device's name into a managed string once.
 */
using audio;

namespace Audio {
	public class NativeDeviceClass {
		public unsafe IDeviceClass* m_pNative;
		public unsafe NativeDeviceClass(IDeviceClass* pNative) {
			this.m_pNative = pNative;
			if (this.m_pNative == null) {
				throw new UnmanagedWrapperException();
			}
		}
	}

    public class DeviceClass :NativeDeviceClass
    {
        private string m_name;
        public unsafe DeviceClass(IDeviceClass* p) : base(p)
        {
            // This runs after the base null check, so p is non-null when dereferenced. Later
            // changes to the native name are not seen.
            m_name = new string(NativeMethods.GetString(&p->m_name));
        }
        public string Name
        {
            get
            {
                return m_name;
            }
        }
    }
}
