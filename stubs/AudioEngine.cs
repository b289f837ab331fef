// Stand-in for the native audio mixer engine, which can't be had here. It is not the engine: it
// makes no sound and drives no device. Its objects are plain structs in unmanaged memory holding
// only what the wrapper reads, and every value in them is one that a caller stored.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>
    /// A native string of 4 bytes: the index of its text among the strings NativeMethods keeps.
    /// </summary>
    public struct NativeString
    {
        internal int m_index;
    }
}

/// <summary>
/// The engine's native helpers.
/// </summary>
public static unsafe class NativeMethods
{
    static readonly List<IntPtr> s_strings = new List<IntPtr> { Marshal.StringToHGlobalUni("") };

    public static char* GetString(ATL.NativeString* s)
    {
        return (char*)s_strings[s->m_index];
    }

    public static void SetString(ATL.NativeString* s, string value)
    {
        s->m_index = s_strings.Count;
        s_strings.Add(Marshal.StringToHGlobalUni(value));
    }

    /// <summary>
    /// Zeroed native memory for one T, freed with delete.
    /// </summary>
    public static T* New<T>() where T : unmanaged
    {
        byte* p = (byte*)Marshal.AllocHGlobal(sizeof(T));
        for (int i = 0; i < sizeof(T); i++)
            p[i] = 0;
        return (T*)p;
    }

    public static void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    public static void DestroySinkHandle(SinkHandle* h)
    {
        if (h->m_handle != IntPtr.Zero)
            GCHandle.FromIntPtr(h->m_handle).Free();
        h->m_handle = IntPtr.Zero;
    }
}

/// <summary>
/// Keeps a managed sink alive while the engine holds it.
/// </summary>
public struct SinkHandle
{
    public IntPtr m_handle;
}

namespace audio
{
    /// <summary>
    /// The callback of a change sink: the sink itself, the event, two unsigned ints and a float.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void NotifyChangeSinkFn(IntPtr sink, int theEvent, uint paramInt1, uint paramInt2, float paramFloat);

    /// <summary>
    /// A sink the engine notifies of changes; its first slot is its callback.
    /// </summary>
    public struct IAudioNotifyChangeSink
    {
        public IntPtr m_pOnChange;
    }

    /// <summary>
    /// Heads every engine object that reports changes, as a C++ base class at offset 0. It keeps
    /// the one sink registered with it.
    /// </summary>
    public unsafe struct IAudioNotifyChangeSupport
    {
        IAudioNotifyChangeSink* m_pSink;

        public void RegisterSink(IAudioNotifyChangeSink* sink)
        {
            m_pSink = sink;
        }

        public void UnregisterSink(IAudioNotifyChangeSink* sink)
        {
            if (m_pSink == sink)
                m_pSink = null;
        }

        /// <summary>
        /// Reports a change to the registered sink, if any, through its native function pointer.
        /// </summary>
        public void Notify(int theEvent, uint paramInt1, uint paramInt2, float paramFloat)
        {
            if (m_pSink != null)
                Marshal.GetDelegateForFunctionPointer<NotifyChangeSinkFn>(m_pSink->m_pOnChange)((IntPtr)m_pSink, theEvent, paramInt1, paramInt2, paramFloat);
        }
    }

    /// <summary>
    /// A growing array of native pointers, as the engine keeps its lists.
    /// </summary>
    public unsafe struct PtrList
    {
        public void** m_items;
        public int m_count;

        public void Add(void* item)
        {
            IntPtr size = (IntPtr)((m_count + 1) * sizeof(void*));
            m_items = (void**)(m_items == null ? Marshal.AllocHGlobal(size) : Marshal.ReAllocHGlobal((IntPtr)m_items, size));
            m_items[m_count++] = item;
        }
    }

    public struct IMixer
    {
        public IAudioNotifyChangeSupport m_changeSupport;
    }

    public unsafe struct IMixBus
    {
        public IAudioNotifyChangeSupport m_changeSupport;
        public IInsertProcessorBin* m_inserts;
        public IMidiAutomationMap* m_midiAutomation;
        public ATL.NativeString m_scribbleStrip;
        public ATL.NativeString m_output;

        /// <summary>
        /// A bus with an empty inserts bin and MIDI automation map.
        /// </summary>
        public static IMixBus* Create(string scribbleStrip, string output)
        {
            IMixBus* p = NativeMethods.New<IMixBus>();
            p->m_inserts = NativeMethods.New<IInsertProcessorBin>();
            p->m_midiAutomation = NativeMethods.New<IMidiAutomationMap>();
            NativeMethods.SetString(&p->m_scribbleStrip, scribbleStrip);
            NativeMethods.SetString(&p->m_output, output);
            return p;
        }
    }

    public unsafe struct IMixInputChannel
    {
        public IAudioNotifyChangeSupport m_changeSupport;
        public IInsertProcessorBin* m_inserts;
        public IMidiAutomationMap* m_midiAutomation;

        public static IMixInputChannel* Create()
        {
            IMixInputChannel* p = NativeMethods.New<IMixInputChannel>();
            p->m_inserts = NativeMethods.New<IInsertProcessorBin>();
            p->m_midiAutomation = NativeMethods.New<IMidiAutomationMap>();
            return p;
        }
    }

    public unsafe struct IMixInputGroup
    {
        public IAudioNotifyChangeSupport m_changeSupport;
        /// <summary>
        /// IMixInputChannel pointers.
        /// </summary>
        public PtrList m_channels;
        public IMidiAutomationMap* m_midiAutomation;
        public ATL.NativeString m_scribbleStrip;
        public bool m_muted;

        public static IMixInputGroup* Create(string scribbleStrip)
        {
            IMixInputGroup* p = NativeMethods.New<IMixInputGroup>();
            p->m_midiAutomation = NativeMethods.New<IMidiAutomationMap>();
            NativeMethods.SetString(&p->m_scribbleStrip, scribbleStrip);
            return p;
        }
    }

    public struct IInsertProcessorBin
    {
        /// <summary>
        /// IDeviceInstance pointers.
        /// </summary>
        public PtrList m_instances;
    }

    public struct IMidiAutomationMap
    {
        /// <summary>
        /// IMidiAutomationCfg pointers.
        /// </summary>
        public PtrList m_configs;
    }

    public struct IMidiAutomationCfg
    {
    }

    public unsafe struct IDeviceInstance
    {
        public IDeviceClass* m_class;
        public IMidiAutomationMap* m_midiAutomation;

        public static IDeviceInstance* Create(IDeviceClass* deviceClass)
        {
            IDeviceInstance* p = NativeMethods.New<IDeviceInstance>();
            p->m_class = deviceClass;
            p->m_midiAutomation = NativeMethods.New<IMidiAutomationMap>();
            return p;
        }
    }

    public unsafe struct IDeviceClass
    {
        public ATL.NativeString m_name;

        public static IDeviceClass* Create(string name)
        {
            IDeviceClass* p = NativeMethods.New<IDeviceClass>();
            NativeMethods.SetString(&p->m_name, name);
            return p;
        }
    }

    public struct IMultiInstanceDeviceClass
    {
        public IDeviceClass m_base;
        public Guid m_clsid;
    }

    public struct ISingletonDevice
    {
        public IDeviceClass m_base;
    }

    public struct IAudioDeviceClass
    {
        public IMultiInstanceDeviceClass m_base;
    }

    public struct IAudioPluginClass
    {
        public IMultiInstanceDeviceClass m_base;
    }

    public struct IMidiPluginClass
    {
        public IMultiInstanceDeviceClass m_base;
    }

    public struct CAutomationNotification
    {
    }

    /// <summary>
    /// A native error: its message, then its code at offset 4.
    /// </summary>
    public unsafe struct CVerboseException
    {
        public ATL.NativeString m_message;
        public int m_code;

        public static CVerboseException* Create(string message, int code)
        {
            CVerboseException* p = NativeMethods.New<CVerboseException>();
            NativeMethods.SetString(&p->m_message, message);
            p->m_code = code;
            return p;
        }
    }
}
