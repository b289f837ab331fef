/*
 * Tests the definitions file's XML form and the view models over it. Each test builds Model
 * objects, wraps them in ActionViewModel, ControlSurfaceViewModel or MainViewModel, drives
 * properties and commands as a view would, and checks the model fields and ModelStatus.Modified.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using ViewModel;
using Xunit;

// ModelStatus.Modified is static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ModelFileTests
    {
        [Fact]
        public void DefinitionsFileWritesAttributesAndReadsBack()
        {
            var action = new Model.Action { Kind = Model.ActionKind.CONTROL, Param1 = "7", Param2 = "0x40", Action1 = "Bus.Volume.2" };
            var file = new Model.ControlSurfaces
            {
                ControlSurface = new[] { new Model.ControlSurface { Name = "Pads", Enabled = "1", BankSize = "8", Action = new[] { action } } }
            };
            var xml = new XmlSerializer(typeof(Model.ControlSurfaces));
            var text = new StringWriter();
            // Scalars come out as attributes, the null Ch is left out, and Action1 is written
            // under the attribute name Action.
            xml.Serialize(text, file);

            string s = text.ToString();
            Assert.Contains("<ControlSurface Name=\"Pads\" Enabled=\"1\" BankSize=\"8\">", s);
            Assert.Contains("<Action Kind=\"CONTROL\" Param1=\"7\" Param2=\"0x40\" Action=\"Bus.Volume.2\" />", s);
            Assert.DoesNotContain("Ch=", s);

            // Reading back keeps values as text: BankSize stays the string "8" and the absent Ch
            // reads as null.
            var back = (Model.ControlSurfaces)xml.Deserialize(new StringReader(s));
            Model.Action read = back.ControlSurface[0].Action[0];
            Assert.Equal("8", back.ControlSurface[0].BankSize);
            Assert.Equal(Model.ActionKind.CONTROL, read.Kind);
            Assert.Equal("Bus.Volume.2", read.Action1);
            Assert.Null(read.Ch);
        }
    }

    public class ActionViewModelTests
    {
        static ActionViewModel Make(string action, Model.ActionKind kind, out Model.Action model)
        {
            // Every field is set so each view model property has a value; the empty handler
            // subscribes as a view would.
            model = new Model.Action { Kind = kind, Param1 = "1", Param2 = "0", Ch = "1", Action1 = action };
            var vm = new ActionViewModel(model);
            vm.PropertyChanged += delegate { };
            return vm;
        }

        [Fact]
        public void ActionPrefixParsesAndRebuilds()
        {
            var p = new ActionViewModel.ActionPrefix();
            // Text parts join into Prefix and numbers fill the dimensions in order wherever they
            // sit; an unset dimension reads 1. So "A.5.B.1.2.3" gives prefix "A.B" and dimensions
            // 5, 1, 2, the fourth number is dropped, and ToString writes the prefix first.
            p.Parse("Bus.InsertBypassOn.2.4");
            Assert.Equal("Bus.InsertBypassOn", p.Prefix);
            Assert.Equal(2, p.Dimension1);
            Assert.Equal(4, p.Dimension2);
            Assert.Equal(1, p.Dimension3);
            Assert.Equal("Bus.InsertBypassOn.2.4", p.ToString());

            p.Parse("A.5.B.1.2.3");
            Assert.Equal("A.B.5.1.2", p.ToString());
        }

        [Theory]
        [InlineData("Bus.VolumeAdjust.2", "Bus: Volume Trim", "2")]
        [InlineData("ProgramToSceneDelayed", "Master: Scene Change (by program with scroll delay)", "1")]
        public void StoredActionFindsItsOwnDefinition(string stored, string description, string dimension1)
        {
            Model.Action model;
            // ProgramToSceneDelayed carries no number, yet its dimension reads 1.
            var vm = Make(stored, Model.ActionKind.CONTROL, out model);
            Assert.Equal(description, vm.ActionDescription);
            Assert.Equal(dimension1, vm.ActionDimension1);
        }

        [Fact]
        public void ChoosingAnActionRewritesTheStoredString()
        {
            Model.Action model;
            var vm = Make("Module.InsertBypassOn.3.5.7", Model.ActionKind.CONTROL, out model);
            // Cleared after construction so only the edits below can set it.
            Model.ModelStatus.Modified = false;

            // Choosing a definition rewrites the whole string: the Module prefix and dimensions 3,
            // 5, 7 give way to the Bus prefix with its two dimensions reset to 1.
            vm.ActionDescription = "Bus: Insert Bypass";
            Assert.Equal("Bus.InsertBypassOn.1.1", model.Action1);

            vm.ActionDescription = "Instrument: Insert Bypass";
            vm.ActionDimension3 = "4";
            Assert.Equal("Group.Channel.InsertBypassOn.1.1.4", model.Action1);
            // A fresh view model over the same model reads 4 back, so the dimension lives in the
            // stored string.
            Assert.Equal("4", new ActionViewModel(model).ActionDimension3);
            Assert.True(Model.ModelStatus.Modified);

            // An unknown description throws exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => vm.ActionDescription = "Nothing Like This");
        }

        [Fact]
        public void NonContinuousActionMovesPitchWheelToController()
        {
            Model.Action model;
            var vm = Make("Bus.Volume.1", Model.ActionKind.WHEEL, out model);
            // A WHEEL action offers Pitch Wheel; choosing Transport Play switches the kind to
            // CONTROL with Param1 "1" and Param2 "127", and Pitch Wheel leaves the list.
            Assert.Contains("Pitch Wheel", vm.EventKinds);

            vm.ActionDescription = "Master: Transport Play";
            Assert.Equal(Model.ActionKind.CONTROL, model.Kind);
            Assert.Equal("1", model.Param1);
            Assert.Equal("127", model.Param2);
            Assert.DoesNotContain("Pitch Wheel", vm.EventKinds);
        }

        [Fact]
        public void AnyIsStoredAsNullAndHexReadsAsDecimal()
        {
            Model.Action model;
            var vm = Make("NoAction", Model.ActionKind.NOTE_ON, out model);
            // Any is stored as null and shown as Any again; a value set on the model shows through
            // at once, hex "0x40" reading as "64".
            vm.Channel = "Any";
            Assert.Null(model.Ch);
            Assert.Equal("Any", vm.Channel);

            model.Param1 = "0x40";
            Assert.Equal("64", vm.Parameter1);
            vm.Parameter2 = "Any";
            Assert.Null(model.Param2);
        }
    }

    public class ControlSurfaceViewModelTests
    {
        [Fact]
        public void ActionsStayInStepWithTheModel()
        {
            var model = new Model.ControlSurface { Name = "A" };
            var vm = new ControlSurfaceViewModel(model);

            // Each create also appends to the model's array, and the new action's stored string is
            // NoAction.
            vm.Cmd_Action_Create.Execute(null);
            vm.Cmd_Action_Create.Execute(null);
            Assert.Equal(2, model.Action.Length);
            Assert.Equal("NoAction", model.Action[1].Action1);

            vm.Cmd_Action_Delete.Execute(vm.Actions[0]);
            Assert.Same(vm.Actions[0].theModel, Assert.Single(model.Action));
            // Deleting the last action leaves the model's array null, not empty.
            vm.Cmd_Action_Delete.Execute(vm.Actions[0]);
            Assert.Null(model.Action);
        }

        [Fact]
        public void RenameRenamesTheSelectedSurface()
        {
            var other = new ControlSurfaceViewModel(new Model.ControlSurface { Name = "Old" });
            other.PropertyChanged += delegate { };
            var vm = new ControlSurfaceViewModel(new Model.ControlSurface());
            Model.ModelStatus.Modified = false;

            // Rename acts on the surface named in the info, not on the view model whose command
            // runs.
            vm.Cmd_Rename.Execute(new ControlSurfaceViewModel.cmd_rename_info { selectedControlSurfaceDefinition = other, newName = "New" });
            Assert.Equal("New", other.theModel.Name);
            Assert.True(Model.ModelStatus.Modified);
        }
    }

    public class MainViewModelTests
    {
        [Fact]
        public void SurfacesMadeBeforeAnyLoadReachTheModel()
        {
            var vm = new MainViewModel();
            // The model is private, so reflection reads it to watch its array grow.
            var model = (Model.ControlSurfaces)typeof(MainViewModel).GetField("model", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vm);
            Model.ModelStatus.Modified = false;
            // Save stays disabled while Modified is clear and turns on after a create.
            Assert.False(vm.Cmd_File_Save.CanExecute(null));

            vm.Cmd_ControlSurface_Create.Execute(null);
            vm.Cmd_ControlSurface_Create.Execute(null);
            Assert.True(vm.Cmd_File_Save.CanExecute(null));
            Assert.Equal(2, model.ControlSurface.Length);
            // New surfaces get BankSize "1" and distinct names.
            Assert.Equal("1", model.ControlSurface[1].BankSize);
            Assert.NotEqual(model.ControlSurface[0].Name, model.ControlSurface[1].Name);

            // Delete refuses a null argument; given a surface, it removes that surface's model.
            Assert.False(vm.Cmd_ControlSurface_Delete.CanExecute(null));
            vm.Cmd_ControlSurface_Delete.Execute(vm.ControlSurfaces[0]);
            Assert.Same(vm.ControlSurfaces[0].theModel, Assert.Single(model.ControlSurface));
        }
    }
}
