/*
 * Presents the configs of a native audio.IMidiAutomationMap as an IList of MidiAutomation
 * wrappers. The field initializers run first in both constructors; the pointer constructor then
 * replaces both fields, and Rebuild fills m_List with one wrapper per native config. Lookups,
 * Count, the indexer getter and the generic enumerator read m_List only.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Audio
{
  public partial class MidiAutomationMap : IList<MidiAutomation>
  {
    /// <summary>
    /// Assigned here and again in the pointer constructor, which a readonly field allows inside a
    /// constructor; the private constructor keeps this parameterless instance.
    /// </summary>
    readonly NativeMidiAutomationMap m_Unmanaged=new NativeMidiAutomationMap();
    readonly List<MidiAutomation> m_List=new List<MidiAutomation>();
      
    public unsafe MidiAutomationMap(audio.IMidiAutomationMap*p):
      base()
    {
      m_Unmanaged=new NativeMidiAutomationMap(p);
      m_List=new List<MidiAutomation>();
      Rebuild();
    }
    
    /// <summary>
    /// Leaves m_List empty, because Rebuild is not called on this path.
    /// </summary>
    MidiAutomationMap():base(){}

    /// <summary>
    /// Wraps each config of the native map, in the map's order.
    /// </summary>
    private unsafe void Rebuild()
    {
      audio.PtrList* configs=&m_Unmanaged.m_pNative->m_configs;
      // Rebuild appends without clearing, so each call adds every config again; a zero m_count
      // leaves the list unchanged.
      for(int i=0;i<configs->m_count;i++)
      {
        // A new wrapper is made for each item, so two maps built over one native map hold
        // different wrapper objects.
        m_List.Add(new MidiAutomation((audio.IMidiAutomationCfg*)configs->m_items[i]));
      }
    }
    public virtual void Add(MidiAutomation midiAutomation)
    {
      throw new NotImplementedException("AudioMixer.h",0);
    }
    public virtual void Clear()
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",383);
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Contains(MidiAutomation  midiAutomation)
    {
      // List equality is reference equality unless MidiAutomation overrides Equals, in which case
      // Contains and IndexOf find only wrappers taken from this list.
      return m_List.Contains(midiAutomation);
    }
    
    public virtual int IndexOf(MidiAutomation midiAutomation)
    {
      return m_List.IndexOf(midiAutomation);
    }

    public virtual void Insert(int index,MidiAutomation midiAutomation)
    {
      throw new NotImplementedException("AudioMixer.h",0);
    }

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
    public virtual bool Remove(MidiAutomation midiAutomation)
    {
      throw new NotImplementedException("AudioMixer.h",0);
    }
    
    public virtual void RemoveAt(int index)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",436);
    }
    public virtual MidiAutomation this[int index]
    {
      // Throws ArgumentOutOfRangeException when index is negative or not below Count.
      get{ return m_List[index]; }
      set{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",447);}
    }
    public virtual void CopyTo(MidiAutomation[] array,int index)
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",457);
    }
    public virtual int Count
    {
      get{ return m_List.Count; }
    }
    
    public virtual bool IsSynchronized
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",467); }
    }
    
    public virtual MidiAutomation SyncRoot
    {
      get{ throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",472); }
    }
    
    /// <summary>
    /// Returns List's struct enumerator, boxed. It walks m_List, not the native map itself.
    /// </summary>
    public virtual IEnumerator<MidiAutomation> GetEnumerator()
    {
      return m_List.GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator GetEnumeratorNonGeneric()
    {
      throw new NotImplementedException("c:\\projects\\forte428\\dotnetwrapper\\audiomixer\\AudioMixer.h",484);
    }
    
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      // Routes through GetEnumeratorNonGeneric rather than the generic enumerator.
      return GetEnumeratorNonGeneric();
    }
  }
}
