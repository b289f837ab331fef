/*
 * Base for managed wrappers of native mix input channels that take engine change events. The
 * constructor records the native object's change support and registers a CNotifyChangeThunk with
 * it; Dispose(true) destroys that thunk through the same change support. PropertyChanged is a
 * hand-written event: handlers are combined into one delegate field that raise_PropertyChanged
 * invokes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Audio
{
  public abstract partial class AudioChangeNotifier : NativeMixInputChannel,INotifyPropertyChanged,INotifyChange,IDisposable{ 
    unsafe CNotifyChangeThunk* m_pThunk;
    private PropertyChangedEventHandler m_PropertyChangedEventHandler;
    
    public abstract void  OnAudioChange(int theEvent,uint  paramInt1,uint  paramInt2,float  paramFloat);



    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        // Delegate.Combine with a null field returns value itself, so the first handler needs no
        // separate branch.
        m_PropertyChangedEventHandler= (PropertyChangedEventHandler) (Delegate.Combine(m_PropertyChangedEventHandler, value));}

      remove
      {
        // Delegate.Remove returns null once the last handler is gone, which is why
        // raise_PropertyChanged checks for null.
        m_PropertyChangedEventHandler=(PropertyChangedEventHandler)(Delegate.Remove(m_PropertyChangedEventHandler,value));
      }
    }

    public virtual void raise_PropertyChanged(Object sender,PropertyChangedEventArgs  e)
    {
      if(m_PropertyChangedEventHandler!=null)
      {
        m_PropertyChangedEventHandler(sender,e);
      }
    }
    /// <summary>
    /// Only the true path tears down the thunk; passing false leaves it registered.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposeManagedResources)
    {
      if(disposeManagedResources)
      {
        AudioChangeNotifier_Destroy();
      }
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }



    /// <summary>
    /// Keeps the engine object's change support and registers a new thunk with it, so engine
    /// events reach OnAudioChange.
    /// </summary>
    protected unsafe AudioChangeNotifier(audio.IMixInputChannel* p):base(p)
    {
      m_changeSupport=&p->m_changeSupport;
      m_pThunk=CNotifyChangeThunk.Create(m_changeSupport,this);
    }
    private unsafe void AudioChangeNotifier_Destroy()
    {
      CNotifyChangeThunk.Destroy(m_changeSupport,ref m_pThunk);
    }
    /// <summary>
    /// Points into the native object given to the constructor, so it is usable only while that
    /// object is alive.
    /// </summary>
    private unsafe audio.IAudioNotifyChangeSupport* m_changeSupport;
  }
  }
