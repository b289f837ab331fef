/*
 * Builds a mixer bus and an input group in unmanaged memory, wraps them in MixBus and
 * MixInputGroup, and prints what the wrappers read back. It then sends change events through each
 * object's change support, prints a MixerTopologyException built from a native error, and counts
 * the bus events that still arrive after Dispose.
 */
using System;
using Audio;
using audio;

namespace AudioExample
{
    /// <summary>
    /// Wraps a bus and an input group built in the stand-in engine, and shows what reaches the
    /// wrapper from it.
    /// </summary>
    static class Program
    {
        static unsafe void Main()
        {
            // New zeroes the inserts bin, so it starts empty; each Add grows its pointer list by
            // one slot.
            IMixBus* bus = IMixBus.Create("Main", "Out 1-2");
            bus->m_inserts->m_instances.Add(IDeviceInstance.Create(IDeviceClass.Create("Reverb")));
            bus->m_inserts->m_instances.Add(IDeviceInstance.Create(IDeviceClass.Create("Compressor")));
            IMixInputGroup* group = IMixInputGroup.Create("Piano");
            group->m_channels.Add(IMixInputChannel.Create());
            group->m_channels.Add(IMixInputChannel.Create());

            MixBus mixBus = new MixBus(bus);
            MixInputGroup mixGroup = new MixInputGroup(group);
            foreach (DeviceInstance insert in mixBus.Inserts)
                Console.WriteLine("Bus insert: " + insert.Class.Name);
            Console.WriteLine("Group channels: " + mixGroup.Channels.Count);

            int raised = 0;
            mixBus.PropertyChanged += (sender, e) => { raised++; Console.WriteLine("Bus raised " + e.PropertyName); };
            mixGroup.PropertyChanged += (sender, e) => Console.WriteLine("Group raised " + e.PropertyName);
            bus->m_changeSupport.Notify(2004, 0, 0, 0);
            group->m_changeSupport.Notify(4001, 0, 0, 0);

            try
            {
                throw new MixerTopologyException("Can't route the bus.", CVerboseException.Create("No such output", 17));
            }
            catch (MixerTopologyException e)
            {
                // The message joins the managed text and the native text with a newline, as the
                // tests check, so it is flattened onto one line here.
                Console.WriteLine("MixerTopologyException: " + e.message.Replace("\n", " / ") + " (code " + e.code + ")");
            }

            mixBus.Dispose();
            // Counting restarts here so the printed number covers only events sent after Dispose.
            raised = 0;
            bus->m_changeSupport.Notify(2004, 0, 0, 0);
            Console.WriteLine("Bus events raised after Dispose: " + raised);
        }
    }
}
