/*
 * Wraps a native mixer input channel. It builds managed wrappers for the channel's insert bin and
 * MIDI automation map once, in the constructor. It then turns native audio-change events into
 * property-change notifications for those two properties.
 */
using audio;

namespace Audio {
    public class MixInputChannel : AudioChangeNotifier {
        private MidiAutomationMap m_midiAutomation;
        private InsertProcessorBin m_inserts;

        public unsafe MixInputChannel(IMixInputChannel* p) : base(p) {
            m_inserts = new InsertProcessorBin(p->m_inserts);
            m_midiAutomation = new MidiAutomationMap(p->m_midiAutomation);
        }

        public InsertProcessorBin Inserts
        {
            get {
                return m_inserts;
            }
        }
        public MidiAutomationMap midiAutomation  
        {
            get {
                return m_midiAutomation;
            }
        }

        /// <summary>
        /// Events 0 and 3003 announce both properties, 3000 announces only Inserts, and any other
        /// code is ignored. The cached wrappers are never rebuilt, so listeners re-read the same
        /// instances.
        /// </summary>
        public override void OnAudioChange(int theEvent, uint paramInt1, uint paramInt2, float  paramFloat) {
        switch(theEvent)
        {
            case 0:
            case 3003:
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Inserts"));
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("midiAutomation"));
                break;
            case 3000:
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Inserts"));
                break;
        } 
        }
    }
}
