/*
 * Wraps a native mix input group. The constructor builds the group's channel set and wraps its
 * MIDI automation map. ScribbleStrip and isMuted read the native fields on every get.
 * OnAudioChange announces only those two properties; Channels and midiAutomation are never
 * announced.
 */
using audio;

namespace Audio
{
    public class MixInputGroup : MixInputChannelNotifier
    {
        private MidiAutomationMap m_midiAutomation;

        public unsafe MixInputGroup(IMixInputGroup* p) : base(p)
        {
            // The channel set is given the whole group pointer rather than one of its fields.
            m_Channels = new MixInputChannelSet(p);
            m_midiAutomation = new MidiAutomationMap(p->m_midiAutomation);
        }
        public unsafe string ScribbleStrip
        {
            get
            {
                return new string(NativeMethods.GetString(&m_pNative->m_scribbleStrip));
            }
        }
        public unsafe bool isMuted
        {
            get
            {
                // Reads the native flag directly each time, so a bound view sees a change only
                // after code 4001, 4003 or 0 raises isMuted.
                return m_pNative->m_muted;
            }
        }
        /// <summary>
        /// Codes not listed in the switch raise no notification.
        /// </summary>
        public override void OnAudioChange(int theEvent, uint paramInt1, uint paramInt2, float paramFloat)
        {

            switch (theEvent)
            {
                // Codes 4002 and 4001 each refresh a single name.
                case 4002:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScribbleStrip"));
                    break;
                // Codes 0 and 4003 refresh both ScribbleStrip and isMuted, in that order.
                case 0:
                case 4003:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScribbleStrip"));
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("isMuted"));
                    break;
                case 4001:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("isMuted"));
                    break;
            }
        }
        /// <summary>
        /// Assigned once in the constructor and returned as-is by Channels.
        /// </summary>
        private MixInputChannelSet m_Channels;

        public MixInputChannelSet Channels
        {
          get
          {
              return m_Channels;
          }
        }
        public MidiAutomationMap midiAutomation 
        { 
            get 
            {  
                return m_midiAutomation; 

            } 
        }
    }
}
