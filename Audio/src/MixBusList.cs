/*
 * Observable collections of mix buses tied to a native mixer pointer. The constructor only stores
 * that pointer, so a new collection starts empty, and MixBusList just forwards the pointer to it.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using audio;

namespace Audio{
	[DefaultMember("Item")]
        public class MixBusCollection : ObservableCollection<MixBus> {
                protected unsafe IMixer* m_pMixer;

                public unsafe MixBusCollection(IMixer* pMixer)
                {
                  m_pMixer = pMixer;
                }
                
	}
   
	[DefaultMember("Item")]
                public class MixBusList : MixBusCollection {
                  public unsafe MixBusList(IMixer* pMixer): base(pMixer)
                    {
                  }
                }
}
