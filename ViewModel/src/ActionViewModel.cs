/*
 * Lets a WPF view edit one MIDI-triggered action record, held as a Model.Action, and builds a
 * one-line summary of it. The constructor splits the model's Action1 string into a word prefix and
 * up to three integers, then looks up the prefix in the static ActionsInternal table and the
 * model's Kind in ParamsInternal. The three cached results (currentAction,
 * currentActionDefinition, currentParamDefinition) drive the getters, which return picker lists,
 * display strings and Visibility values. Each setter writes into the model, raises PropertyChanged
 * for every property whose value depends on it, and sets Model.ModelStatus.Modified. The text
 * "Any" stands for a null channel or parameter in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;

namespace ViewModel
{
    public class ActionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The record every setter writes into; Ch, Param1, Param2 and Kind are read back from it
        /// on each get, while the action string is kept in parsed form in currentAction.
        /// </summary>
        private Model.Action model;
        /// <summary>
        /// Fills the three cached definitions from the model. A lookup that finds no row leaves its
        /// field at the struct default: an ActionDefn with null strings and false flags, or a
        /// ParamDefn whose UsesParam flags are false, so both parameter fields collapse.
        /// </summary>
        public ActionViewModel(Model.Action cs)
        {
            this.model = cs;

            // Example: Action1 "Bus.InsertBypassOn.2.5" gives Prefix "Bus.InsertBypassOn",
            // Dimension1 2 and Dimension2 5. Dimension3 stays unset and reads as 1.
            this.currentAction.Parse(this.model.Action1);

            // The entry whose prefix equals the prefix Parse split off is picked, so one prefix
            // that begins another can't capture it. Action1 must not be null, since Parse
            // dereferences it.
            foreach(ActionDefn defn in ActionsInternal)
            {
                if (this.currentAction.Prefix == defn.ActionPrefix)
                {
                    this.currentActionDescription = defn.ActionDescription;
                    this.currentActionDescriptionFormatted = defn.ActionDescriptionFormatted;
                    this.currentActionDefinition = defn;
                    break;
                }
            }

            // The match goes through the enum name, because KindToken is the ActionKind's
            // ToString. So Kind WHEEL finds the "Pitch Wheel" row. Only four kinds are listed, and
            // any other Kind leaves currentParamDefinition at its default.
            foreach (ParamDefn kind in ParamsInternal)
            {
                if (this.model.Kind.ToString() == kind.KindToken)
                {
                    this.currentParamDefinition = kind;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the model field, which the setters below update.
        /// </summary>
        public Model.Action theModel
        {
            get
            {
                return this.model;
            }
        }
        /// <summary>
        /// Builds a view model only to compute the summary text for a record, without binding it.
        /// Only getters are used, so no PropertyChanged handler is needed. The constructor still
        /// parses Action1, so the same non-null rule applies here.
        /// </summary>
        public static string DescribeModel(Model.Action model)
        {
            ActionViewModel vm = new ActionViewModel(model);
            return vm.Description;
        }
        /// <summary>
        /// Worked example: Action1 "Module.MuteOn.3", Kind CONTROL, Ch "1", Param1 "7" and Param2
        /// null give "Module 3 Mute from MIDI Controller event,  on channel 1, CC#=7, any Value".
        /// The double space comes from " event, " followed by " on channel ".
        /// </summary>
        public string Description
        {
            get
            {
                string desc = this.ActionDescriptionFormatted;

                desc += " from MIDI ";
                desc += this.EventKind;
                desc += " event, ";

                // Compares the display text rather than the model field, since Channel maps a null
                // Ch to "Any".
                if (this.Channel == "Any")
                {
                    desc += " on any channel ";
                }
                else
                {
                    desc += " on channel ";
                    desc += this.Channel;
                }

                // Labels are read only for parameters the current event kind uses. For Pitch Wheel
                // both branches are skipped and the text ends after the channel. This check also
                // keeps the throwing label lookups from running when currentParamDefinition is the
                // default, whose flags are false.
                if (this.Parameter1Visible== Visibility.Visible)
                {
                    if (this.Parameter1 == "Any")
                    {
                        desc += ", any ";
                        desc += this.Parameter1Label;
                    }
                    else
                    {
                        desc += ", ";
                        desc += this.Parameter1Label;
                        desc += "=";
                        desc += this.Parameter1;
                    }
                }

                if (this.Parameter2Visible == Visibility.Visible)
                {
                    if (this.Parameter2 == "Any")
                    {
                        desc += ", any ";
                        desc += this.Parameter2Label;
                    }
                    else
                    {
                        desc += ", ";
                        desc += this.Parameter2Label;
                        desc += "=";
                        desc += this.Parameter2;
                    }
                }
                return desc;
            }
        }

        /// <summary>
        /// Built on first read and then kept for the life of this instance.
        /// </summary>
        private ObservableCollection<string> channels;
        /// <summary>
        /// Channel picker choices: "Any" followed by "1" to "16", 17 entries in all. "Any" is the
        /// one entry the Channel setter turns into a null Ch.
        /// </summary>
        public ObservableCollection<string> Channels
        {
            get
            {
                if (channels == null)
                {
                    channels = new ObservableCollection<string>();
                    channels.Add("Any");
                    for (int i = 1; i <= 16; i++)
                    {
                        channels.Add(i.ToString());
                    }
                }
                return channels;
            }
        }

        private ObservableCollection<string> paramValues;
        /// <summary>
        /// Choices for both parameter pickers: "Any" then "0" to "127", 129 entries in all. This
        /// covers the range of a 7-bit MIDI data byte.
        /// </summary>
        public ObservableCollection<string> ParameterValues
        {
            get
            {
                if (paramValues == null)
                {
                    paramValues = new ObservableCollection<string>();
                    paramValues.Add("Any");
                    for (int i = 0; i < 128; i++)
                    {
                        paramValues.Add(i.ToString());
                    }
                }
                return paramValues;
            }
        }

        private ObservableCollection<string> actionValues;
        /// <summary>
        /// Dimension picker choices: "1" to "31", 31 entries. There is no "Any", because the
        /// ActionDimension setters parse every value with Int32.Parse.
        /// </summary>
        public ObservableCollection<string> ActionValues
        {
            get
            {
                if (actionValues == null)
                {
                    actionValues = new ObservableCollection<string>();
                    for (int i = 1; i < 32; i++)
                    {
                        actionValues.Add(i.ToString());
                    }
                }
                return actionValues;
            }
        }

        /// <summary>
        /// A null Ch means any channel, so only the text "Any" clears it. Any other text is stored
        /// as given, with no range check.
        /// </summary>
        public string Channel
        {
            get
            {
                if (this.model.Ch == null)
                {
                    return "Any";
                }
                return this.model.Ch;
            }
            set
            {
                if (value == "Any")
                {
                    this.model.Ch = null;
                }
                else
                {
                    this.model.Ch = value;
                }
                // Description is raised as well, because its text includes the channel.
                this.PropertyChanged(this, new PropertyChangedEventArgs("Channel"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                // Marks the shared model status dirty. Every setter in this class does this after
                // its notifications.
                Model.ModelStatus.Modified = true;
            }
        }

        /// <summary>
        /// Turns a stored parameter into picker text. Null becomes "Any", a string starting with
        /// "0x" is read as hexadecimal and returned in decimal (so "0x40" becomes "64"), and
        /// anything else is returned unchanged.
        /// </summary>
        private string ParseParamString(string value)
        {
            if (value == null) 
            {
                return "Any";
            }
            // The test is case-sensitive, so "0X40" is returned as it stands.
            if (value.StartsWith("0x"))
            {
                // special case, need to convert hex format to decimal
                try
                {
                    // Convert.ToInt32 with base 16 accepts the "0x" prefix itself. Non-hex digits
                    // throw FormatException and too many digits throw OverflowException; both are
                    // caught, and the raw string is returned below.
                    int n = Convert.ToInt32(value, 16);
                    return n.ToString();
                }
                catch (Exception)
                {
                    //not a valid hex value, but who cares.
                }
            }
            return value;
        }
        /// <summary>
        /// Reads go through ParseParamString, so a stored "0x40" reads as "64". A write stores the
        /// decimal text as given, so the hex form in the model is replaced only once the value is
        /// set here.
        /// </summary>
        public string Parameter1
        {
            get
            {
                return ParseParamString(this.model.Param1);
            }
            set
            {
                // Same convention as Channel: the picker's "Any" is stored as null.
                if (value == "Any")
                {
                    this.model.Param1 = null;
                }
                else
                {
                    this.model.Param1 = value;
                }
                this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter1"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                Model.ModelStatus.Modified = true;
            }
        }

        /// <summary>
        /// Same mapping as Parameter1, applied to Param2.
        /// </summary>
        public string Parameter2
        {
            get
            {
                return ParseParamString(this.model.Param2);
            }
            set
            {
                if (value == "Any")
                {
                    this.model.Param2 = null;
                }
                else
                {
                    this.model.Param2 = value;
                }
                this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter2"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                Model.ModelStatus.Modified = true;
            }
        }
        /// <summary>
        /// Collapsed when the current event kind has no first parameter. That is the case for Pitch
        /// Wheel, and for an unmatched Kind whose default ParamDefn has UsesParam1 false.
        /// </summary>
        public Visibility Parameter1Visible
        {
            get
            {
                bool visible = true;
                visible &= this.currentParamDefinition.UsesParam1;

                if (!visible)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility Parameter2Visible
        {
            get
            {
                bool visible = true;
                visible &= this.currentParamDefinition.UsesParam2;

                if (!visible)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Finds the row again by the EventKind text instead of reading currentParamDefinition. It
        /// returns a label only while EventKind equals some row's KindDescription. With the default
        /// definition the description is null, no row matches, and the exception below is thrown.
        /// </summary>
        public string Parameter1Label
        {
            get
            {
                foreach (ParamDefn defn in ParamsInternal)
                {
                    if (defn.KindDescription == this.EventKind)
                    {
                        return defn.Parameter1Label;
                    }
                }

                throw new Exception("undefined Parameter1Label");
            }
        }

        /// <summary>
        /// Same search as Parameter1Label, returning the second label.
        /// </summary>
        public string Parameter2Label
        {
            get
            {
                foreach (ParamDefn defn in ParamsInternal)
                {
                    if (defn.KindDescription == this.EventKind)
                    {
                        return defn.Parameter2Label;
                    }
                }

                throw new Exception("undefined Parameter2Label");
            }
        }
        /// <summary>
        /// The ParamsInternal row for the model's Kind. It is set by the constructor and the
        /// EventKind setter, and read by EventKind, both Visible properties and Description.
        /// </summary>
        private ParamDefn currentParamDefinition;
        /// <summary>
        /// Event kinds that can trigger an action, with row order giving the order of EventKinds.
        /// Columns: kind, picker text, then a use flag and label for each of the two parameters,
        /// then whether the kind is offered only to continuous actions. Pitch Wheel uses neither
        /// parameter and is the only continuous-only row.
        /// </summary>
        static readonly System.Collections.Generic.IList<ParamDefn>  ParamsInternal = new ReadOnlyCollection<ParamDefn>(new[] 
        {
            new ParamDefn(Model.ActionKind.CONTROL, "Controller", true, "CC#", true, "Value", false),
            new ParamDefn(Model.ActionKind.NOTE_ON, "Note On", true, "Note#", true, "Velocity", false),
            new ParamDefn(Model.ActionKind.NOTE_OFF, "Note Off", true, "Note#", true, "Velocity", false),
            new ParamDefn(Model.ActionKind.WHEEL, "Pitch Wheel", false, "unused", false, "unused", true)
        });

        /// <summary>
        /// Event kind picker text, filtered by the current action. A continuous action such as
        /// "Module: Volume" gets all four rows; any other action gets Controller, Note On and Note
        /// Off. The list is cached, so the ActionDescription setter clears it whenever the action
        /// changes.
        /// </summary>
        public ObservableCollection<string> EventKinds
        {
            get
            {
                if (eventKinds == null)
                {
                    eventKinds = new ObservableCollection<string>();
                    foreach (ParamDefn defn in ParamsInternal)
                    {
                        if (currentActionDefinition.Continuous || !defn.ContinuousOnly)
                        {
                            eventKinds.Add(defn.KindDescription);
                        }
                    }
                }
                return eventKinds;
            }
        }

        /// <summary>
        /// Returns null when the constructor found no row for the model's Kind.
        /// </summary>
        public string EventKind
        {
            get
            {
               return currentParamDefinition.KindDescription;
            }

            // Finds the row by its display text, keeps it, and stores the matching ActionKind in
            // the model by mapping the token string back to the enum. With no matching row nothing
            // is stored, yet the notifications and the Modified flag below still fire.
            set
            {
                foreach (ParamDefn defn in ParamsInternal)
                {
                    if (value == defn.KindDescription)
                    {
                        this.currentParamDefinition = defn;

                        switch (defn.KindToken)
                        {
                            case "CONTROL":
                                this.model.Kind = Model.ActionKind.CONTROL;
                                break;
                            case "NOTE_OFF":
                                this.model.Kind = Model.ActionKind.NOTE_OFF;
                                break;
                            case "NOTE_ON":
                                this.model.Kind = Model.ActionKind.NOTE_ON;
                                break;
                            case "PROGRAM":
                                this.model.Kind = Model.ActionKind.PROGRAM;
                                break;
                            case "WHEEL":
                                this.model.Kind = Model.ActionKind.WHEEL;
                                break;
                        }
                        break;
                    }
                }
                // The visibility and labels of both parameters depend on the kind, so they are
                // raised with EventKind and Description. The parameter values themselves are left
                // as they were.
                this.PropertyChanged(this, new PropertyChangedEventArgs("EventKind"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter1Visible"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter1Label"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter2Visible"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter2Label"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                Model.ModelStatus.Modified = true;
            }
        }
        /// <summary>
        /// The ActionsInternal row for the current prefix. It drives the dimension visibility and
        /// labels and, through Continuous, which event kinds are offered.
        /// </summary>
        private ActionDefn currentActionDefinition;
        /// <summary>
        /// Picker text of that row, returned by the ActionDescription getter.
        /// </summary>
        private string currentActionDescription;
        /// <summary>
        /// Parsed form of model.Action1. Each change to it is written back to Action1 through
        /// ToString, so the two stay in step.
        /// </summary>
        private ActionPrefix currentAction = new ActionPrefix();
        /// <summary>
        /// Holds an action string split into its word part and up to three integer dimensions, and
        /// joins them back together. Each dimension has a valid flag: an unset dimension reads as 1
        /// and is left out of ToString.
        /// </summary>
        public class ActionPrefix
        {
            private string prefix;
            /// <summary>
            /// Clears only the valid flags. Prefix and the stored numbers are kept, but every
            /// Dimension getter returns 1 until its setter runs again.
            /// </summary>
            public void Reset()
            {
                dimension1valid =false;
                dimension2valid =false;
                dimension3valid =false;
            }

            public string Prefix
            {
                get
                {
                    return prefix;
                }
                set
                {
                    prefix = value;
                }
            }
            private int dimension1;
            private bool dimension1valid;
            /// <summary>
            /// Writing stores the value and marks it valid, so ToString includes it from then on.
            /// </summary>
            public int Dimension1
            {
                get
                {
                    if (!this.dimension1valid) return 1;
                    return dimension1;
                }
                set
                {
                    this.dimension1 = value;
                    this.dimension1valid = true;
                }
            }
            private int dimension2;
            private bool dimension2valid;
            public int Dimension2
            {
                get
                {
                    if (!this.dimension2valid) return 1;
                    return dimension2;
                }
                set
                {
                    this.dimension2 = value;
                    this.dimension2valid = true;
                }
            }
            private int dimension3;
            private bool dimension3valid;
            public int Dimension3
            {
                get
                {
                    if (!this.dimension3valid) return 1;
                    return dimension3;
                }
                set
                {
                    this.dimension3 = value;
                    this.dimension3valid = true;
                }
            }

            /// <summary>
            /// Each piece that Int32.TryParse accepts fills the next free dimension, and every
            /// other piece is appended to Prefix with a dot. A number between words is therefore
            /// moved out: "Group.5.Channel" gives Prefix "Group.Channel" and Dimension1 5. A fourth
            /// number is dropped.
            /// </summary>
            public void Parse(string action)
            {
                // Starting from an empty prefix and cleared flags means a second Parse on the same
                // object keeps nothing from the first.
                this.Prefix = "";
                this.dimension1valid = false;
                this.dimension2valid = false;
                this.dimension3valid = false;

                // Split keeps empty pieces, so "A..B" builds "A..B." before the last dot is cut.
                // An empty action string gives the single piece "", which ends as Prefix "" with
                // no dimensions.
                string[] pieces = action.Split('.');
                foreach(string piece in pieces)
                {
                    int value;
                    if (!Int32.TryParse(piece, out value))
                    {
                        this.Prefix += piece;
                        this.Prefix += ".";
                    }
                    else
                    {
                        if (!this.dimension1valid)
                        {
                            this.Dimension1 = value;
                            this.dimension1valid = true;
                        }
                        else if (!this.dimension2valid)
                        {
                            this.Dimension2 = value;
                            this.dimension2valid = true;
                        }
                        else if (!this.dimension3valid)
                        {
                            this.Dimension3 = value;
                            this.dimension3valid = true;
                        }
                    }
                }
                // Each word piece added a trailing dot, so exactly one is removed here:
                // "Tempo.Tap" builds "Tempo.Tap." and ends as "Tempo.Tap".
                if (this.Prefix.EndsWith("."))
                {
                    this.Prefix = this.Prefix.Remove(this.Prefix.Length - 1);
                }
            }

            /// <summary>
            /// Rejoins the prefix and the valid dimensions in the order 1, 2, 3. For example,
            /// Prefix "Bus.Volume" with only Dimension1 set to 2 gives "Bus.Volume.2". A flag that
            /// is not set leaves no gap in the output.
            /// </summary>
            public override string ToString()
            {
                string value = this.prefix;
                if (this.dimension1valid)
                {
                    value += ".";
                    value += this.Dimension1;
                }
                if (this.dimension2valid)
                {
                    value += ".";
                    value += this.Dimension2;
                }
                if (this.dimension3valid)
                {
                    value += ".";
                    value += this.Dimension3;
                }

                return value;
            }
        }
       
        private string currentActionDescriptionFormatted;
        /// <summary>
        /// Describes one event kind: its ActionKind, its picker text, which of the two MIDI
        /// parameters it uses with their labels, and whether only continuous actions may use it.
        /// </summary>
        public  struct ParamDefn
        { 
            public ParamDefn(Model.ActionKind token, string description, bool usesParam1, string labelParam1,
                bool usesParam2, string labelParam2, bool continuousOnly)
            {
                this.kindToken = token;
                this.kindDescription = description;
                this.usesParam1 = usesParam1;
                this.usesParam2 = usesParam2;
                this.labelParameter1 = labelParam1;
                this.labelParameter2 = labelParam2;
                this.continuousOnly = continuousOnly;
            }

            /// <summary>
            /// The enum name, e.g. "NOTE_ON" for ActionKind.NOTE_ON. It is compared with
            /// model.Kind.ToString() in the constructor and with the case labels in the EventKind
            /// setter.
            /// </summary>
            public string KindToken
            {
                get
                {
                    return kindToken.ToString();
                }
            }
            public string KindDescription
            {
                get
                {
                    return kindDescription;
                }
            }
            public bool UsesParam1
            {
                get
                {
                    return usesParam1;
                }
            }
            public bool UsesParam2
            {
                get
                {
                    return usesParam2;
                }
            }
            public string Parameter1Label
            {
                get
                {
                    return labelParameter1;
                }
            }
            public string Parameter2Label
            {
                get
                {
                    return labelParameter2;
                }
            }

            /// <summary>
            /// True for a row that EventKinds leaves out when the current action's Continuous flag
            /// is false.
            /// </summary>
            public bool ContinuousOnly
            {
                get
                {
                    return continuousOnly;
                }
            }

            private readonly Model.ActionKind kindToken;
            private readonly string kindDescription;
            private  bool usesParam1;
            private readonly string labelParameter1;
            private  bool usesParam2;
            private readonly string labelParameter2;
            private bool continuousOnly;
        }
        /// <summary>
        /// One selectable action: the prefix stored in Action1, its picker text, and a
        /// string.Format template whose {0}, {1} and {2} receive dimensions 1 to 3. It also records
        /// whether the action accepts a continuous source, and for each dimension whether it is
        /// shown and its label.
        /// </summary>
        public struct ActionDefn
        {
            public ActionDefn(string prefix, string description, string formattedDescription, bool continuous,
                bool usesDimension1, string labelDimension1,
                bool usesDimension2, string  labelDimension2,
                bool usesDimension3, string labelDimension3)
            {
                this.actionPrefix = prefix;
                this.actionDescription = description;
                this.actionDescriptionFormatted = formattedDescription;
                this.continuous = continuous;
                this.usesDimension1 = usesDimension1;
                this.usesDimension2 = usesDimension2;
                this.usesDimension3 = usesDimension3;
                this.labelDimension1 = labelDimension1;
                this.labelDimension2 = labelDimension2;
                this.labelDimension3 = labelDimension3;
            }

            public string ActionPrefix
            {
                get
                {
                    return actionPrefix;
                }
            }
            public string ActionDescription
            {
                get
                {
                    return actionDescription;
                }
            }
            public string ActionDescriptionFormatted
            {
                get
                {
                    return actionDescriptionFormatted;
                }
            }
            /// <summary>
            /// When false, Pitch Wheel is left out of EventKinds, and the ActionDescription setter
            /// moves a Pitch Wheel mapping to Controller.
            /// </summary>
            public bool Continuous
            {
                get
                {
                    return continuous;
                }
            }
            public bool UsesDimension1
            {
                get
                {
                    return usesDimension1;
                }
            }
            public bool UsesDimension2
            {
                get
                {
                    return usesDimension2;
                }
            }
            public bool UsesDimension3
            {
                get
                {
                    return usesDimension3;
                }
            }
            public string Dimension1Label
            {
                get
                {
                    return labelDimension1;
                }
            }
            public string Dimension2Label
            {
                get
                {
                    return labelDimension2;
                }
            }
            public string Dimension3Label
            {
                get
                {
                    return labelDimension3;
                }
            }
            private readonly string actionPrefix;
            private readonly string actionDescription;
            private readonly string actionDescriptionFormatted;
            private bool continuous;
            private bool usesDimension1;
            private readonly string labelDimension1;
            private bool usesDimension2;
            private readonly string labelDimension2;
            private bool usesDimension3;
            private readonly string labelDimension3;

        }
        /// <summary>
        /// One row per action, and row order gives the order of ActionDescriptions.
        /// Columns: stored prefix, list text, summary template,
        /// Continuous, then a use flag and a label for each of the three dimensions. Labels of
        /// unused dimensions are never shown, since those fields are collapsed.
        /// </summary>
        static readonly System.Collections.Generic.IList<ActionDefn> ActionsInternal = new ReadOnlyCollection<ActionDefn>(new[] 
        {
            new ActionDefn("NoAction", "No Action", "No Action", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("ProgramToScene", "Master: Scene Change (by program)", "Master: Scene Change (by program)",  false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("ProgramToSceneDelayed", "Master: Scene Change (by program with scroll delay)", "Master: Scene Change (by program with scroll delay)",  false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("NextScene", "Master: Scene Next", "Next Scene", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("PreviousScene", "Master: Scene Previous", "Previous Scene", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("BrowseScenesRotary","Master: Browse Scenes Scroll", "Master: Browse Scenes Scroll", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("BrowseSceneSelect", "Master: Browse Scenes Select", "Master: Browse Scenes Select", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("BrowseSceneCancel",  "Master: Browse Scenes Cancel", "Master: Browse Scenes Cancel", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("UndoSceneChange", "Master: Undo Last Scene Change", "Master: Undo Last Scene Change", false, false, "invalid", false, "invalid", false, "invalid"),                        
            
            new ActionDefn("Transpose.Down", "Master: Transpose Down One Half Step", "Master: Transpose Down One Half Step", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Transpose.Up", "Master: Transpose Up One Half Step", "Master: Transpose Up One Half Step", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Transpose.Reset", "Master: Transpose Reset", "Master: Transpose Reset", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Tempo.Adjust", "Master: Tempo Adjust", "Adjust Tempo", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Tempo.Increment", "Master: Tempo Increment", "Increment Tempo", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Tempo.Decrement", "Master: Tempo Decrement", "Decrement Tempo", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Tempo.Tap", "Master: Tempo Tap", "Tap Tempo", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Transport.Panic", "Master: MIDI Panic", "MIDI Panic", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Transport.Play", "Master: Transport Play", "Play Transport", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Transport.Stop",  "Master: Transport Stop", "Stop Transport", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("Transport.Toggle", "Master: Transport Play/Stop Toggle", "Toggle Play/Stop", false, false, "invalid", false, "invalid", false, "invalid"),                        

            new ActionDefn("Module.MuteOn", "Module: Mute", "Module {0} Mute", false, true, "Module", false, "invalid", false, "invalid"),                        
            new ActionDefn("Module.MuteOff", "Module: Unmute", "Module {0} Unmute", false, true, "Module", false, "invalid", false, "invalid"),                        
            new ActionDefn("Module.MuteToggle", "Module: Mute Toggle", "Module {0} Mute Toggle", false, true, "Module", false, "invalid", false, "invalid"),                        
            new ActionDefn("Module.Volume", "Module: Volume", "Module {0} Volume", true, true, "Module", false, "invalid", false, "invalid"),                        
            new ActionDefn("Module.InsertBypassOn", "Module: Insert Bypass", "Module {0} Insert {2} Bypass", false, true, "Module", false, "invalid", true, "Insert"),                        
            new ActionDefn("Module.InsertBypassOff", "Module: Insert Unbypass", "Module {0} Insert {2} Unbypass", false, true, "Module", false, "invalid", true, "Insert"),                        
            new ActionDefn("Module.InsertBypassToggle", "Module: Insert Bypass Toggle", "Module {0} Insert {2} Bypass Toggle", false, true, "Module", false, "invalid", true, "Insert"),                        

            new ActionDefn("Bus.Volume", "Bus: Volume", "Bus {0} Volume", true, true, "Bus", false, "invalid", false, "invalid"),                        
            new ActionDefn("Bus.VolumeAdjust", "Bus: Volume Trim", "Bus {0} VolumeAdjust", true, true, "Bus", false, "invalid", false, "invalid"),                        
            new ActionDefn("Bus.InsertBypassOn", "Bus: Insert Bypass", "Bus {0} Insert {1} Bypass", false, true, "Bus", true, "Insert", false, "invalid"),                        
            new ActionDefn("Bus.InsertBypassOff", "Bus: Insert Unbypass", "Bus {0} Insert {1} Unbypass", false, true, "Bus", true, "Insert", false, "invalid"),                        
            new ActionDefn("Bus.InsertBypassToggle", "Bus: Insert Bypass Toggle", "Bus {0} Insert {1} Bypass Toggle", false, true, "Bus", true, "Insert", false, "invalid"),                        

            new ActionDefn("Group.MuteOn", "Instrument: Mute", "Instrument {0} Mute", false, true, "Instrument", false, "invalid", false, "invalid"),                        
            new ActionDefn("Group.MuteOff", "Instrument: Unmute", "Instrument {0} Unmute", false, true, "Instrument", false, "invalid", false, "invalid"),                        
            new ActionDefn("Group.MuteToggle", "Instrument: Mute Toggle", "Instrument {0} Mute Toggle", false, true, "Instrument", false, "invalid", false, "invalid"),                        
            new ActionDefn("Group.Channel.Volume", "Instrument Volume", "Instrument {0} Volume", true, true, "Instrument", true, "Channel", false, "invalid"),                        
            new ActionDefn("Group.Channel.InsertBypassOn", "Instrument: Insert Bypass", "Instrument {0} Insert {2} Bypass", false, true, "Instrument", false, "Channel", true, "Insert"),                        
            new ActionDefn("Group.Channel.InsertBypassOff", "Instrument: Insert Unbypass", "Instrument {0} Insert {2} Unbypass", false, true, "Instrument", false, "Channel", true, "Insert"),                        
            new ActionDefn("Group.Channel.InsertBypassToggle", "Instrument: Insert Bypass Toggle", "Instrument {0} Insert {2} Bypass Toggle", false, true, "Instrument", false, "Channel", true, "Insert"),         
            
            new ActionDefn("ControlSurface.Reset", "Control Surface: Bank Reset", "Control Surface Bank Reset", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("ControlSurface.BankUp", "Control Surface: Bank Up", "Control Surface Bank Up", false, false, "invalid", false, "invalid", false, "invalid"),                        
            new ActionDefn("ControlSurface.BankDown", "Control Surface: Bank Down", "Control Surface Bank Down", false, false, "invalid", false, "invalid", false, "invalid")         
        }
        );

        /// <summary>
        /// Picker text for every row of ActionsInternal, in table order, built once per instance.
        /// The ActionDescription setter takes the first row whose text matches, so a duplicate text
        /// would make the later row unreachable.
        /// </summary>
        public ObservableCollection<string> ActionDescriptions
        {
            get
            {
                if (actionDesc == null)
                {
                    actionDesc = new ObservableCollection<string>();
                    foreach (ActionDefn defn in ActionsInternal)
                    {
                        actionDesc.Add(defn.ActionDescription);
                    }
                }
                return actionDesc;
            }
        }

        /// <summary>
        /// Fills the current row's template with the three dimension strings; dimensions without a
        /// placeholder are passed but ignored. Example: "Bus {0} Insert {1} Bypass" with Dimension1
        /// 2 and Dimension2 5 gives "Bus 2 Insert 5 Bypass". string.Format throws on a null
        /// template, which is what remains when the constructor matched no row.
        /// </summary>
        public string ActionDescriptionFormatted
        {
            get
            {
                string desc = string.Format(this.currentActionDescriptionFormatted, ActionDimension1, ActionDimension2, ActionDimension3);

                return desc;
            }
        }
        /// <summary>
        /// Switching the action rebuilds Action1 from the new prefix and refreshes every dependent
        /// property. Text that matches no row throws, with nothing changed.
        /// </summary>
        public string ActionDescription
        {
            get
            {
                return this.currentActionDescription;
            }
            set
            {
                foreach (ActionDefn defn in ActionsInternal)
                {
                    if (value == defn.ActionDescription)
                    {
                        // Reset clears only the valid flags, so the ActionDimension reads below
                        // all see 1. Each dimension the new action uses therefore starts at 1, and
                        // the dimensions it does not use are left out of Action1, but for dimension
                        // 2 before a used dimension 3, since Parse fills dimensions by position.
                        this.currentAction.Reset();
                        this.currentAction.Prefix = defn.ActionPrefix;

                        if (defn.UsesDimension1)
                        {
                            this.currentAction.Dimension1 = Int32.Parse(this.ActionDimension1);
                        }
                        if (defn.UsesDimension2)
                        {
                            this.currentAction.Dimension2 = Int32.Parse(this.ActionDimension2);
                        }
                        if (defn.UsesDimension3)
                        {
                            this.currentAction.Dimension2 = Int32.Parse(this.ActionDimension3);
                            this.currentAction.Dimension3 = Int32.Parse(this.ActionDimension3);
                        }
                        
                        // Only now does Action1 hold the new prefix. Example: choosing "Module:
                        // Volume" stores "Module.Volume.1".
                        this.model.Action1 = this.currentAction.ToString();

                        // The row is stored before the EventKinds list is rebuilt and the
                        // visibility notifications are raised, so both see the new action.
                        this.currentActionDefinition = defn;
                        this.currentActionDescription = defn.ActionDescription;
                        this.currentActionDescriptionFormatted = defn.ActionDescriptionFormatted;

                        // Pitch Wheel is offered only to continuous actions, so a mapping that
                        // used it is moved to Controller with CC# 1 and Value 127. These
                        // assignments go through the setters, which raise their own notifications
                        // and set Modified.
                        if (!defn.Continuous && this.EventKind == "Pitch Wheel")
                        {
                            this.EventKind = "Controller";
                            this.Parameter1 = "1";
                            this.Parameter2 = "127";
                        }

                        // The labels and visibility of all three dimensions come from the new row,
                        // so all of them are raised along with the summary.
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDescription"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension1Visible"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension1Label"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension2Visible"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension2Label"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension3Visible"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension3Label"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));

                        this.PropertyChanged(this, new PropertyChangedEventArgs("EventKind"));
                        // Clearing the cached list before EventKinds is raised makes the getter
                        // rebuild it under the new Continuous flag.
                        this.eventKinds = null;
                        this.PropertyChanged(this, new PropertyChangedEventArgs("EventKinds"));

                        // Parameter values, visibility and labels are raised again, which also
                        // covers a change made by the Pitch Wheel branch above.
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter1"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter1Visible"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter1Label"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter2"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter2Visible"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("Parameter2Label"));
                        Model.ModelStatus.Modified = true;
                        return;
                    }
                }
                // Reached only when no row's picker text equals value; the model is left as it
                // was.
                throw new Exception("Unknown action prefix");
            }
        }

        /// <summary>
        /// Reads 1 for an unset dimension. A write runs Int32.Parse first, so non-numeric text
        /// throws FormatException before the model is touched. It then rewrites Action1 with this
        /// dimension included: "4" on "Module.MuteOn.1" gives "Module.MuteOn.4".
        /// </summary>
        public string ActionDimension1
        {
            get
            {
                return this.currentAction.Dimension1.ToString();
            }
            set
            {
                this.currentAction.Dimension1 = Int32.Parse(value);
                this.model.Action1 = this.currentAction.ToString();
                this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension1"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                Model.ModelStatus.Modified = true;
            }
        }

        /// <summary>
        /// Same as ActionDimension1 for the second number. On an action with only Dimension1 set,
        /// writing it appends a second number to Action1.
        /// </summary>
        public string ActionDimension2
        {
            get
            {
                return this.currentAction.Dimension2.ToString();
            }
            set
            {
                this.currentAction.Dimension2 = Int32.Parse(value);
                this.model.Action1 = this.currentAction.ToString();
                this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension2"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                Model.ModelStatus.Modified = true;
            }
        }
        /// <summary>
        /// The third number, which fills the {2} placeholder of the insert-bypass templates.
        /// </summary>
        public string ActionDimension3
        {
            get
            {
                return this.currentAction.Dimension3.ToString();
            }
            set
            {
                this.currentAction.Dimension3 = Int32.Parse(value);
                this.model.Action1 = this.currentAction.ToString();
                this.PropertyChanged(this, new PropertyChangedEventArgs("ActionDimension3"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                Model.ModelStatus.Modified = true;
            }
        }
        /// <summary>
        /// Follows the current row's use flags; with a default row, all three dimension fields are
        /// collapsed.
        /// </summary>
        public Visibility ActionDimension1Visible
        {
            get
            {
                if (!currentActionDefinition.UsesDimension1)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        public Visibility ActionDimension2Visible
        {
            get
            {
                if (!currentActionDefinition.UsesDimension2)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        public Visibility ActionDimension3Visible
        {
            get
            {
                if (!currentActionDefinition.UsesDimension3)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Taken straight from the current row. The ActionDescription setter raises the label
        /// notifications so that a new row's labels are read.
        /// </summary>
        public string ActionDimension1Label
        {
            get
            {
                return currentActionDefinition.Dimension1Label;
            }
        }
        public string ActionDimension2Label
        {
            get
            {
                return currentActionDefinition.Dimension2Label;
            }
        }
        public string ActionDimension3Label
        {
            get
            {
                return currentActionDefinition.Dimension3Label;
            }
        }
        /// <summary>
        /// Cache for EventKinds. The ActionDescription setter clears it so the list follows the
        /// current action's Continuous flag.
        /// </summary>
        private ObservableCollection<string> eventKinds;
        /// <summary>
        /// Cache for ActionDescriptions. The table behind it is static, so it is never cleared.
        /// </summary>
        private ObservableCollection<string> actionDesc;
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Every setter raises this event without checking for handlers, so setters are meant to
        /// run with a handler attached, such as the one a WPF binding adds. DescribeModel reads
        /// only getters and needs none.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
