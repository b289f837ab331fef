/*
 * Device-class wrappers for native classes that can have several instances, plus a singleton
 * variant. Each constructor casts its specific native pointer to its parent's pointer type. That
 * way the same address passes down to NativeDeviceClass's null check and to DeviceClass's name
 * read.
 */
using System;
using audio;

namespace Audio
{
    public class MultiInstanceDeviceClass : DeviceClass
    {
        private System.ValueType m_clsid;
        public unsafe MultiInstanceDeviceClass(IMultiInstanceDeviceClass* p) : base((IDeviceClass*)p)
        {
            // The class identifier is read once here, and Clsid returns this stored value rather
            // than reading native memory again.
            m_clsid = p->m_clsid;
        }
        public System.ValueType Clsid
        {
            get
            {
                return m_clsid;
            }
        }
    }
    public class SingletonDevice : DeviceClass
    {
        public unsafe SingletonDevice(ISingletonDevice * p) : base((IDeviceClass*)p) { }
    }
    public class AudioDeviceClass : MultiInstanceDeviceClass
    {
        public unsafe AudioDeviceClass(IAudioDeviceClass * p) : base((IMultiInstanceDeviceClass*)p) { }
    }
    public class AudioPluginClass :MultiInstanceDeviceClass
    {
        public unsafe AudioPluginClass(IAudioPluginClass * p) : base((IMultiInstanceDeviceClass*)p) { }
    }
    public class MidiPluginClass : MultiInstanceDeviceClass
    {
        public unsafe MidiPluginClass(IMidiPluginClass * p) : base((IMultiInstanceDeviceClass*)p) { }
    }
}
