/*
 * Tests the wrapper classes against engine objects built with the Create helpers in unmanaged
 * memory. Each test wraps the native objects, then changes their fields or calls Notify on their
 * change support directly, and checks the property names raised, the values read back, the wrapped
 * lists and the exceptions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Audio;
using audio;
using Xunit;

namespace Tests
{
    public unsafe class AudioWrapperTests
    {
        /// <summary>
        /// The handler stays subscribed after the list is returned, so the list keeps collecting
        /// every name raised later; callers clear it rather than call again.
        /// </summary>
        static List<string> Raised(INotifyPropertyChanged source)
        {
            var names = new List<string>();
            source.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void EngineEventsRaiseTheirNamesUntilDisposed()
        {
            IMixBus* bus = IMixBus.Create("Main", "Out 1-2");
            IMixInputGroup* group = IMixInputGroup.Create("Piano");
            IMixInputChannel* channel = IMixInputChannel.Create();
            // The channel is in the group's list before the group is wrapped, so Channels[0] below
            // finds it.
            group->m_channels.Add(channel);
            var mixBus = new MixBus(bus);
            var mixGroup = new MixInputGroup(group);
            List<string> busNames = Raised(mixBus), groupNames = Raised(mixGroup), channelNames = Raised(mixGroup.Channels[0]);

            // Each event id goes to one object's registered sink; the asserts fix both which names
            // it raises and their order.
            bus->m_changeSupport.Notify(2004, 0, 0, 0);
            group->m_changeSupport.Notify(4003, 0, 0, 0);
            channel->m_changeSupport.Notify(3003, 0, 0, 0);
            Assert.Equal(new[] { "Inserts", "Output", "midiAutomation", "ScribbleStrip" }, busNames);
            Assert.Equal(new[] { "ScribbleStrip", "isMuted" }, groupNames);
            Assert.Equal(new[] { "Inserts", "midiAutomation" }, channelNames);

            busNames.Clear();
            // An id the channel answers raises nothing when sent to the bus.
            bus->m_changeSupport.Notify(3003, 0, 0, 0);
            Assert.Empty(busNames);

            // A second Dispose must not throw, and no later event may reach the handler.
            mixBus.Dispose();
            mixBus.Dispose();
            bus->m_changeSupport.Notify(2004, 0, 0, 0);
            Assert.Empty(busNames);
        }

        [Fact]
        public void RaisedPropertiesReadTheEnginesCurrentValue()
        {
            IMixBus* bus = IMixBus.Create("Main", "Out 1-2");
            IMixInputGroup* group = IMixInputGroup.Create("Piano");
            var mixBus = new MixBus(bus);
            var mixGroup = new MixInputGroup(group);
            string strip = null;
            bool muted = false;
            // The handlers read the property inside the event, so they see whatever the engine
            // holds at the moment it is raised.
            mixBus.PropertyChanged += (sender, e) => strip = ((MixBus)sender).ScribbleStrip;
            mixGroup.PropertyChanged += (sender, e) => muted = ((MixInputGroup)sender).isMuted;

            // SetString adds a new string and moves the index to it; the output string keeps its
            // own index and still reads "Out 1-2".
            NativeMethods.SetString(&bus->m_scribbleStrip, "Drums");
            bus->m_changeSupport.Notify(2000, 0, 0, 0);
            group->m_muted = true;
            group->m_changeSupport.Notify(4001, 0, 0, 0);
            Assert.Equal("Drums", strip);
            Assert.True(muted);
            Assert.Equal("Out 1-2", mixBus.Output);
        }

        [Fact]
        public void ListsHoldTheEnginesObjectsAndRefuseChanges()
        {
            IMixBus* bus = IMixBus.Create("Main", "Out 1-2");
            IDeviceInstance* reverb = IDeviceInstance.Create(IDeviceClass.Create("Reverb"));
            reverb->m_midiAutomation->m_configs.Add(NativeMethods.New<IMidiAutomationCfg>());
            bus->m_inserts->m_instances.Add(reverb);
            bus->m_inserts->m_instances.Add(IDeviceInstance.Create(IDeviceClass.Create("Delay")));
            IMixInputGroup* group = IMixInputGroup.Create("Piano");
            IMixInputChannel* second = IMixInputChannel.Create();
            second->m_inserts->m_instances.Add(IDeviceInstance.Create(IDeviceClass.Create("Compressor")));
            second->m_midiAutomation->m_configs.Add(NativeMethods.New<IMidiAutomationCfg>());
            group->m_channels.Add(IMixInputChannel.Create());
            group->m_channels.Add(second);

            var mixBus = new MixBus(bus);
            var mixGroup = new MixInputGroup(group);
            Assert.Equal(2, mixBus.Inserts.Count);
            Assert.Equal("Reverb", mixBus.Inserts[0].Class.Name);
            Assert.Equal("Delay", mixBus.Inserts[1].Class.Name);
            // Comparing m_pNative with the pointer in the native list shows the wrapper holds that
            // very config, not a new one.
            Assert.True(Assert.Single(mixBus.Inserts[0].midiAutomation).m_pNative == reverb->m_midiAutomation->m_configs.m_items[0]);
            Assert.Equal(2, mixGroup.Channels.Count);
            Assert.True(mixGroup.Channels[1].m_pNative == group->m_channels.m_items[1]);
            Assert.Equal("Compressor", Assert.Single(mixGroup.Channels[1].Inserts).Class.Name);
            Assert.Single(mixGroup.Channels[1].midiAutomation);

            // The wrapped lists are read-only: Add, Remove and RemoveAt each throw Audio's own
            // NotImplementedException.
            Assert.Throws<Audio.NotImplementedException>(() => mixBus.Inserts.Add(mixBus.Inserts[0]));
            Assert.Throws<Audio.NotImplementedException>(() => mixBus.midiAutomation.Remove(null));
            Assert.Throws<Audio.NotImplementedException>(() => mixGroup.Channels.RemoveAt(0));
        }

        [Fact]
        public void NullEnginePointerIsRejected()
        {
            Assert.Throws<UnmanagedWrapperException>(() => new MixBus(null));
        }

        [Fact]
        public void NativeErrorKeepsItsTextAndCode()
        {
            // The code 17 comes from the native error's m_code; the message appends the native
            // text after a newline.
            var e = new MixerTopologyException("Can't route the bus.", CVerboseException.Create("No such output", 17));
            Assert.Equal("Can't route the bus.\nNo such output", e.message);
            Assert.Equal(17, e.code);
        }
    }
}
