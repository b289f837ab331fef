/*
 * Wraps a native mix bus pointer for managed code. The constructor wraps the bus's insert bin and
 * MIDI automation map once. ScribbleStrip and Output read the native fields afresh on every get.
 * OnAudioChange turns engine event codes into PropertyChanged notifications so that bound views
 * reread those properties.
 */
using audio;

namespace Audio
{
    public class MixBus : InsertProcessorNotifier
    {
        private MidiAutomationMap m_midiAutomation;
        private InsertProcessorBin m_inserts;

        public unsafe MixBus(IMixBus* p) : base(p)
        {
            // Both wrappers are built once here from the native sub-objects, so Inserts and
            // midiAutomation always return these same instances.
            m_inserts = new InsertProcessorBin(p->m_inserts);
            m_midiAutomation = new MidiAutomationMap(p->m_midiAutomation);
        }
        public unsafe string ScribbleStrip
        {
            get
            {
                // Nothing is cached: each get copies the native scribble-strip text into a new
                // managed string, so it shows the current native value.
                return new string(NativeMethods.GetString(&m_pNative->m_scribbleStrip));
            }
        }
        public unsafe string Output
        {
            get
            {
                // Output is likewise read from the native field on every get.
                return new string(NativeMethods.GetString(&m_pNative->m_output));
            }
        }

        public InsertProcessorBin Inserts
        {
          get
          {
              return m_inserts;
          }
        }
        public MidiAutomationMap midiAutomation 
        { 
            get 
            { 
                return m_midiAutomation; 
            } 
        }

        /// <summary>
        /// Maps engine event codes to property-change names. Any code not listed raises nothing.
        /// </summary>
        public override void OnAudioChange(int theEvent, uint paramInt1 ,uint paramInt2,float paramFloat)
        {

            switch (theEvent)
            {
                // Codes 2000, 2001 and 2002 each refresh exactly one property.
                case 2000:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScribbleStrip"));
                    break;
                case 2001:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Output"));
                    break;
                case 2002:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Inserts"));
                    break;
                // Codes 0 and 2004 refresh all four names, one event each, in the order Inserts,
                // Output, midiAutomation, ScribbleStrip.
                case 0:
                case 2004:
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Inserts"));
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Output"));
                    // midiAutomation is raised only as part of this full refresh, never on its
                    // own.
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("midiAutomation"));
                    raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScribbleStrip"));
                    break;
            }

        }
    }

}
