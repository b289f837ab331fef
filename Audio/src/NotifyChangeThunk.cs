using System;
using System.Runtime.InteropServices;

namespace Audio
{
  /// <summary>
  /// Receives the engine's change events: an event id, two unsigned ints and one float.
  /// </summary>
  public interface INotifyChange
  {
    void OnAudioChange(int theEvent,uint paramInt1,uint paramInt2,float paramFloat);
  }

  /// <summary>
  /// The wrapper's native sink. The engine calls its first slot, which forwards the call to the
  /// notifier held by the GCHandle.
  /// </summary>
  unsafe struct CNotifyChangeThunk
  {
    audio.IAudioNotifyChangeSink m_sink;
    IntPtr m_notifier;

    // Kept in a static field so the delegate behind the native pointer is never collected.
    static readonly audio.NotifyChangeSinkFn s_onChange=OnChange;
    static readonly IntPtr s_pOnChange=Marshal.GetFunctionPointerForDelegate(s_onChange);

    static void OnChange(IntPtr sink,int theEvent,uint paramInt1,uint paramInt2,float paramFloat)
    {
      CNotifyChangeThunk* t=(CNotifyChangeThunk*)sink;
      ((INotifyChange)GCHandle.FromIntPtr(t->m_notifier).Target).OnAudioChange(theEvent,paramInt1,paramInt2,paramFloat);
    }

    /// <summary>
    /// Registers a new thunk for notifier with the engine's change support.
    /// </summary>
    public static CNotifyChangeThunk* Create(audio.IAudioNotifyChangeSupport* changeSupport,INotifyChange notifier)
    {
      CNotifyChangeThunk* t=NativeMethods.New<CNotifyChangeThunk>();
      t->m_sink.m_pOnChange=s_pOnChange;
      t->m_notifier=GCHandle.ToIntPtr(GCHandle.Alloc(notifier));
      changeSupport->RegisterSink(&t->m_sink);
      return t;
    }

    /// <summary>
    /// Unregisters and frees the thunk, then nulls the pointer, so a second call does nothing.
    /// </summary>
    public static void Destroy(audio.IAudioNotifyChangeSupport* changeSupport,ref CNotifyChangeThunk* t)
    {
      if(t!=null)
      {
        changeSupport->UnregisterSink(&t->m_sink);
        GCHandle.FromIntPtr(t->m_notifier).Free();
        NativeMethods.delete(t);
        t=null;
      }
    }
  }

  /// <summary>
  /// The native sink of an AutomationNotifySink: its sink handle lies 4 bytes in.
  /// </summary>
  [StructLayout(LayoutKind.Explicit)]
  struct AutomationNotifySinkThunk
  {
    [FieldOffset(4)] public SinkHandle m_handle;
  }
}
