using System;
using System.Xml.Serialization;

namespace Model
{
    /// <summary>
    /// Root of the control surface definitions file, read and written by XmlSerializer. Scalars
    /// are attributes, a null string is left out, and each array is a run of elements with no
    /// wrapper.
    /// </summary>
    public class ControlSurfaces
    {
        [XmlElement("ControlSurface")]
        public ControlSurface[] ControlSurface;
    }

    public class ControlSurface
    {
        [XmlAttribute]
        public String Name;
        [XmlAttribute]
        public String Enabled;
        [XmlAttribute]
        public String BankSize;
        [XmlElement("Action")]
        public Action[] Action;
    }

    /// <summary>
    /// One mapping of a MIDI event to a mixer action. A null Ch, Param1 or Param2 means "Any".
    /// </summary>
    public class Action
    {
        [XmlAttribute]
        public ActionKind Kind;
        [XmlAttribute]
        public String Param1;
        [XmlAttribute]
        public String Param2;
        [XmlAttribute]
        public String Ch;
        /// <summary>
        /// Stored as the attribute "Action"; a member can't share its class's name.
        /// </summary>
        [XmlAttribute("Action")]
        public String Action1;
    }

    public enum ActionKind { ActionSimpleAssign, CONTROL, NOTE_ON, NOTE_OFF, PROGRAM, WHEEL }

    /// <summary>
    /// Set by every edit, cleared by a load or a successful save.
    /// </summary>
    public static class ModelStatus
    {
        public static bool Modified;
    }
}
