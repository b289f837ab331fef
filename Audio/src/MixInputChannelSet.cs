/*
 * Wraps a native mix input group as an IList of MixInputChannel wrappers that reports itself
 * fixed-size and read-only, and defines three notifier bases plus a sink that owns a native thunk.
 * MixInputChannelSet fills m_List once in its constructor through Rebuild and answers lookups from
 * it. Each notifier base registers a CNotifyChangeThunk with its native object's change support in
 * the constructor, exposes PropertyChanged through a hand-combined delegate, and destroys the
 * thunk in Dispose(true). AutomationNotifySink frees its thunk from Destroy, which both Dispose
 * and the finalizer reach.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Audio
{
  public partial class MixInputChannelSet : IList<MixInputChannel>
  {
    /// <summary>
    /// Wraps the group pointer; Rebuild reads m_channels through m_pNative.
    /// </summary>
    private readonly NativeMixInputGroup m_Unmanaged;
    private readonly System.Collections.Generic.List<MixInputChannel> m_List;
    public unsafe MixInputChannelSet(audio.IMixInputGroup* p)
    {
      m_Unmanaged=new NativeMixInputGroup(p);
      m_List=new System.Collections.Generic.List<MixInputChannel>();
      // Runs after m_List exists; without it the set would stay empty.
      Rebuild();
    }
    /// <summary>
    /// Wraps each input channel of the native group, in the group's order.
    /// </summary>
    private unsafe void Rebuild()
    {
      audio.PtrList* channels=&m_Unmanaged.m_pNative->m_channels;
      // One wrapper per native channel in index order; since nothing clears the list first, a
      // second Rebuild would duplicate every channel.
      for(int i=0;i<channels->m_count;i++)
      {
        m_List.Add(new MixInputChannel((audio.IMixInputChannel*)channels->m_items[i]));
      }
    }
    #region IList<MixInputChannel> Members

    public virtual void Add(MixInputChannel mixInputChannel)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",972);
    }

    public virtual void Clear()
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",977);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Contains(MixInputChannel  mixInputChannel)
    {
      // Compared with List equality, which is reference-based unless MixInputChannel overrides
      // Equals.
      return m_List.Contains(mixInputChannel);
    }

    public virtual int IndexOf(MixInputChannel  mixInputChannel)
    {
      return m_List.IndexOf(mixInputChannel);
    }

    public virtual void Insert(int index,MixInputChannel  mixInputChannel)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",992);
    }

    /// <summary>
    /// Reports true here, while InsertProcessorBin and MidiAutomationMap report false.
    /// </summary>
    public virtual bool IsFixedSize
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ return true; }
    }

    public virtual bool IsReadOnly
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ return true; }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Remove(MixInputChannel  mixInputChannel)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1007);
    }

    public virtual void RemoveAt(int index)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1012);
    }

    public virtual MixInputChannel this[int index]
    {
      // An out-of-range index throws ArgumentOutOfRangeException from List.
      get{ return m_List[index]; }
      set{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1023);}
    }

    #endregion

    #region ICollection<MixInputChannel> Members

    public virtual void CopyTo(MixInputChannel[] array,int index)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1031);
    }

    public virtual int Count
    {
      // Number of wrappers that Rebuild appended.
      get{ return m_List.Count; }
    }
    
    public virtual bool IsSynchronized
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1041); }
    }

    public virtual MixInputChannel SyncRoot
    {
      get{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1046); }
    }

    #endregion

    #region IEnumerable<MixInputChannel> Members

    public virtual IEnumerator<MixInputChannel> GetEnumerator()
    {
      // Boxed List enumerator over m_List; MoveNext throws InvalidOperationException if m_List
      // changes during the walk.
      return m_List.GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator GetEnumeratorNonGeneric()
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",1058);
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Goes through GetEnumeratorNonGeneric, so foreach over the non-generic interface uses that
    /// method.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumeratorNonGeneric();
    }

    #endregion
  }
  public abstract partial class MixInputChannelNotifier : NativeMixInputGroup,INotifyPropertyChanged,INotifyChange,IDisposable{ 
    /// <summary>
    /// Thunk registered with m_changeSupport; Destroy receives it by ref.
    /// </summary>
    unsafe CNotifyChangeThunk* m_pThunk;

    

    private PropertyChangedEventHandler m_PropertyChangedEventHandler;



    public abstract void OnAudioChange(int theEvent,uint  paramInt1,uint  paramInt2,float  paramFloat);



    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        // Delegate.Combine of null and value yields value, so no first-handler branch is needed.
        m_PropertyChangedEventHandler= (PropertyChangedEventHandler) (Delegate.Combine(m_PropertyChangedEventHandler, value));}

      remove
      {
        // Delegate.Remove returns null after the last handler goes, and leaves the list unchanged
        // for a handler that was never added.
        m_PropertyChangedEventHandler=(PropertyChangedEventHandler)(Delegate.Remove(m_PropertyChangedEventHandler,value));
      }
    }

    /// <summary>
    /// Invokes every attached handler in subscription order on the caller's thread; with none
    /// attached it does nothing.
    /// </summary>
    public virtual void raise_PropertyChanged(Object sender,PropertyChangedEventArgs  e)
    {
      if(m_PropertyChangedEventHandler!=null)
      {
        m_PropertyChangedEventHandler(sender,e);
      }
    }


    /// <summary>
    /// Only the true path destroys the thunk; false does nothing here.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposeManagedResources)
    {
      if(disposeManagedResources)
      {
        MixInputChannelNotifier_Destroy();
      }
    }
    public void Dispose()
    {
      // Destroys the thunk first, then stops the runtime from finalizing this object.
      Dispose(true);
      GC.SuppressFinalize(this);
    }



    /// <summary>
    /// Keeps the engine object's change support and registers a new thunk with it, so engine
    /// events reach OnAudioChange.
    /// </summary>
    protected unsafe MixInputChannelNotifier(audio.IMixInputGroup* p):base(p)
    {
      m_changeSupport=&p->m_changeSupport;
      m_pThunk=CNotifyChangeThunk.Create(m_changeSupport,this);
    }
    private unsafe void MixInputChannelNotifier_Destroy()
    {
      CNotifyChangeThunk.Destroy(m_changeSupport,ref m_pThunk);
    }
    /// <summary>
    /// Address of the m_changeSupport member inside the native group passed in, so it stays valid
    /// only as long as that group does.
    /// </summary>
    private unsafe audio.IAudioNotifyChangeSupport* m_changeSupport;
  }
  public abstract partial class InsertProcessorNotifier : NativeMixBus,INotifyPropertyChanged,INotifyChange,IDisposable{ 
    /// <summary>
    /// Same thunk ownership as the other notifiers, but bound to a native mix bus's change support.
    /// </summary>
    unsafe CNotifyChangeThunk* m_pThunk;

    

    private PropertyChangedEventHandler m_PropertyChangedEventHandler;



    public abstract void OnAudioChange(int theEvent,uint  paramInt1,uint  paramInt2,float  paramFloat);



    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        // The first subscription simply stores value, since combining with null returns the other
        // delegate.
        m_PropertyChangedEventHandler= (PropertyChangedEventHandler) (Delegate.Combine(m_PropertyChangedEventHandler, value));}

      remove
      {
        m_PropertyChangedEventHandler=(PropertyChangedEventHandler)(Delegate.Remove(m_PropertyChangedEventHandler,value));
      }
    }

    /// <summary>
    /// Multicast invocation: an exception from one handler stops the handlers after it.
    /// </summary>
    public virtual void raise_PropertyChanged(Object sender,PropertyChangedEventArgs  e)
    {
      if(m_PropertyChangedEventHandler!=null)
      {
        m_PropertyChangedEventHandler(sender,e);
      }
    }


    /// <summary>
    /// Passing false leaves the thunk registered.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposeManagedResources)
    {
      if(disposeManagedResources)
      {
        InsertProcessorNotifier_Destroy();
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
    protected unsafe InsertProcessorNotifier(audio.IMixBus* p):base(p)
    {
      // The change support is taken from the mix bus, so the thunk is tied to that bus's events.
      m_changeSupport=&p->m_changeSupport;
      m_pThunk=CNotifyChangeThunk.Create(m_changeSupport,this);
    }
    private unsafe void InsertProcessorNotifier_Destroy()
    {
      CNotifyChangeThunk.Destroy(m_changeSupport,ref m_pThunk);
    }
    /// <summary>
    /// Interior pointer into the IMixBus given to the constructor; unusable once that bus is gone.
    /// </summary>
    private unsafe audio.IAudioNotifyChangeSupport* m_changeSupport;
  }
  public abstract partial class AutomationNotifier : NativeMixer,INotifyPropertyChanged,INotifyChange,IDisposable{ 
    /// <summary>
    /// Thunk bound to the native mixer's change support from the constructor onward.
    /// </summary>
    unsafe CNotifyChangeThunk* m_pThunk;

    

    private PropertyChangedEventHandler m_PropertyChangedEventHandler;



    public abstract void OnAudioChange(int theEvent,uint  paramInt1,uint  paramInt2,float  paramFloat);



    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        m_PropertyChangedEventHandler= (PropertyChangedEventHandler) (Delegate.Combine(m_PropertyChangedEventHandler, value));}

      remove
      {
        // When the removed handler was the only one, the field becomes null again.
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
    /// Thunk teardown happens only when this is called with true.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposeManagedResources)
    {
      if(disposeManagedResources)
      {
        AutomationNotifier_Destroy();
      }
    }
    public void Dispose()
    {
      // Order matters: the thunk is destroyed before finalization is suppressed, so an exception
      // in Destroy leaves the finalizer enabled.
      Dispose(true);
      GC.SuppressFinalize(this);
    }



    /// <summary>
    /// Keeps the engine object's change support and registers a new thunk with it, so engine
    /// events reach OnAudioChange.
    /// </summary>
    protected unsafe AutomationNotifier(audio.IMixer* p):base(p)
    {
      // Must precede Create, which receives this pointer.
      m_changeSupport=&p->m_changeSupport;
      m_pThunk=CNotifyChangeThunk.Create(m_changeSupport,this);
    }
    private unsafe void AutomationNotifier_Destroy()
    {
      CNotifyChangeThunk.Destroy(m_changeSupport,ref m_pThunk);
    }
    /// <summary>
    /// Points into the IMixer passed to the constructor and is shared with
    /// CNotifyChangeThunk.Destroy.
    /// </summary>
    private unsafe audio.IAudioNotifyChangeSupport* m_changeSupport;
  }
  /// <summary>
  /// Owns one native thunk. Destroy frees it and nulls m_pThunk, so later calls do nothing.
  /// </summary>
  class AutomationNotifySink:IDisposable{
    /// <summary>
    /// Null by default and again after Destroy; Destroy does its work only while this is non-null.
    /// </summary>
    private unsafe AutomationNotifySinkThunk* m_pThunk;
    private unsafe void Destroy()
    {
      if(m_pThunk!=null)
      {
        // The sink handle has to be released before the thunk memory is deleted.
        NativeMethods.DestroySinkHandle(&m_pThunk->m_handle);
        NativeMethods.delete(m_pThunk);
        // Clearing m_pThunk turns repeat Dispose or Finalize calls into no-ops.
        m_pThunk=null;
      }

    }
    /// <summary>
    /// Runs on the finalizer thread if Dispose was not called.
    /// </summary>
    ~AutomationNotifySink()
    {
      Destroy();
    }
    /// <summary>
    /// Both accessors hand out the raw thunk pointer, which is null after Destroy; callers must not
    /// keep it past Dispose.
    /// </summary>
    public static unsafe AutomationNotifySinkThunk* op_AddressOf(AutomationNotifySink e){ return e.m_pThunk;}
    public static unsafe AutomationNotifySinkThunk* op_MemberSelection(AutomationNotifySink e){ return e.m_pThunk;}

     
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposeManagedResources)
    {
      // Both branches call Destroy, so disposing and finalizing release the thunk the same way.
      if(disposeManagedResources)
      {
        Destroy();
      }
      else
      {
        Destroy();
      }
    }
    public void Dispose()
    {
      // Once Destroy has run, the finalizer is no longer needed, so it is suppressed.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
