/*
 * Observable collections of mix input groups tied to a native mixer pointer. The constructor only
 * stores that pointer, so a new collection starts empty, and MixInputGroupList just forwards the
 * pointer to it.
 */
using System.Reflection;
using System.Collections.ObjectModel;
using audio;

namespace Audio
{
        [DefaultMember("Item")]
	public class MixInputGroupCollection : ObservableCollection<MixInputGroup> {
                protected unsafe IMixer* m_pMixer;

                public unsafe MixInputGroupCollection(IMixer* pMixer) 
                { 
                  m_pMixer = pMixer;
                }          
        }
        
        [DefaultMember("Item")]
        public class MixInputGroupList : MixInputGroupCollection
        {
          public unsafe MixInputGroupList(IMixer* pMixer): base(pMixer)
                    {
                  }
        }

}
