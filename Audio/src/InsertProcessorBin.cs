/*
 * Presents the device instances of a native insert processor bin as an IList of DeviceInstance
 * wrappers. The constructor wraps the native bin, then Rebuild adds one wrapper per native entry
 * to m_List. Count, the indexer getter, Contains, IndexOf and the generic enumerator all read that
 * list. None of the members here that would change the list write to m_List or to the native bin.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace Audio
{
  public partial class InsertProcessorBin : IList<DeviceInstance>
  {
    /// <summary>
    /// Holds the native bin pointer; Rebuild reads the instance list through its m_pNative.
    /// </summary>
    private readonly NativeInsertProcessorBin m_Unmanaged;
    private readonly System.Collections.Generic.List<DeviceInstance> m_List;

    public unsafe InsertProcessorBin(audio.IInsertProcessorBin* p)
    {
      m_Unmanaged=new NativeInsertProcessorBin(p);
      m_List=new System.Collections.Generic.List<DeviceInstance>();
      // Must come after the list is created, since Rebuild appends into m_List.
      Rebuild();
    }
    
    /// <summary>
    /// Wraps each device instance of the native bin, in the bin's order.
    /// </summary>
    private unsafe void Rebuild()
    {
      audio.PtrList* instances=&m_Unmanaged.m_pNative->m_instances;
      // With an m_count of zero the list stays empty. Rebuild appends without clearing, so a
      // second call would add every instance again.
      for(int i=0;i<instances->m_count;i++)
      {
        m_List.Add(new DeviceInstance((audio.IDeviceInstance*)instances->m_items[i]));
      }
    }
    
    #region IList<DeviceInstance> Members

    public virtual void Add(DeviceInstance deviceInstance)
    {
      throw new NotImplementedException("AudioMixer.h",0);
    }

    public virtual void Clear()
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",751);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Contains(DeviceInstance deviceInstance)
    {
      // Uses List equality, which is reference equality unless DeviceInstance overrides Equals;
      // IndexOf returns -1 when the item is absent.
      return m_List.Contains(deviceInstance);
    }

    public virtual int IndexOf(DeviceInstance  deviceInstance)
    {
      return m_List.IndexOf(deviceInstance);
    }

    public virtual void Insert(int index,DeviceInstance deviceInstance)
    {
      throw new NotImplementedException("AudioMixer.h",0);
    }

    /// <summary>
    /// Both this and IsReadOnly report false, unlike MixInputChannelSet, which reports true for
    /// both.
    /// </summary>
    public virtual bool IsFixedSize
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ return false; }
    }

    public virtual bool IsReadOnly
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ return false; }
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Remove(DeviceInstance  deviceInstance)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",789);
    }

    public virtual void RemoveAt(int index)
    {
      throw new NotImplementedException("AudioMixer.h",0);
    }

    public virtual DeviceInstance this[int index]
    {
      // List indexing throws ArgumentOutOfRangeException for an index below 0 or not below Count.
      get{ return m_List[index]; }
      set{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",813);}
    }

    #endregion

    #region ICollection<DeviceInstance> Members

    public virtual void CopyTo(DeviceInstance[] array,int index)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",823);
    }

    public virtual int Count
    {
      get{ return m_List.Count; }
    }
    
    public virtual bool IsSynchronized
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",833); }
    }

    public virtual DeviceInstance SyncRoot
    {
      get{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",838); }
    }

    #endregion

    #region IEnumerable<DeviceInstance> Members

    /// <summary>
    /// Returns List's struct enumerator, boxed. Adding to m_List during enumeration makes MoveNext
    /// throw.
    /// </summary>
    public virtual IEnumerator<DeviceInstance> GetEnumerator()
    {
      return m_List.GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator GetEnumeratorNonGeneric()
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",850);
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Non-generic enumeration goes through GetEnumeratorNonGeneric, not through the generic
    /// GetEnumerator.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumeratorNonGeneric();
    }

    #endregion
  }
}
