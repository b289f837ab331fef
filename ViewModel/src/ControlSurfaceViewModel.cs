/*
 * Wraps one Model.ControlSurface for binding. Its name and bank size pass straight through to the
 * model, and its actions are mirrored as an ObservableCollection of ActionViewModel, built once
 * from the model's action array. Every change to that collection rebuilds the model's array from
 * the view models, so adds and removes made through the commands or by a bound view reach the
 * model. Edits set the shared Model.ModelStatus.Modified flag, which MainViewModel reads to decide
 * whether a save is needed. Each command is created on first access and then reused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace ViewModel
{
    /// <summary>
    /// Holds its model by reference, so edits made here change the same object that the owning
    /// document serializes.
    /// </summary>
    public class ControlSurfaceViewModel :  INotifyPropertyChanged
    {
        private Model.ControlSurface model;
        private ObservableCollection<ActionViewModel> actions = new ObservableCollection<ActionViewModel>();

        public ControlSurfaceViewModel(Model.ControlSurface cs)
        { 
            model = cs;

            // A null action array means the surface has no actions, and the collection stays
            // empty.
            if (model.Action != null)
            {
                actions.Clear();
                foreach (Model.Action action in model.Action)
                {
                    ActionViewModel ad = new ActionViewModel(action);
                    actions.Add(ad);
                }
            }

            // Subscribed only after filling, so building from the model neither rewrites its array
            // nor sets the modified flag.
            actions.CollectionChanged += new NotifyCollectionChangedEventHandler(actionDefinitions_CollectionChanged);

        }

        public String Name
        {
            get
            {
                return model.Name;
            }
            set
            {
                model.Name = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));

                // Set even when the new name equals the old one.
                Model.ModelStatus.Modified = true;
            }
        }

        /// <summary>
        /// Lets the owner put this surface's model into its own array, in collection order.
        /// </summary>
        public Model.ControlSurface theModel
        {
            get
            {
                return model;
            }
        }

        private ObservableCollection<String> bankSizes;
        /// <summary>
        /// Built on first read and then kept. The values are strings because the model stores the
        /// bank size as text, and the BankSize setter does not check a value against this list.
        /// </summary>
        public ObservableCollection<String> BankSizes
        {
            get
            {
                if (bankSizes == null)
                {
                    bankSizes = new ObservableCollection<string>();
                    bankSizes.Add("1");
                    bankSizes.Add("2");
                    bankSizes.Add("4");
                    bankSizes.Add("8");
                    bankSizes.Add("12");
                    bankSizes.Add("16");
                    bankSizes.Add("24");
                    bankSizes.Add("32");
                }
                return bankSizes;


            }
        }


        public String BankSize
        {
            get
            {
                // A missing value is filled in as "1" on read. This writes to the model but leaves
                // the modified flag as it was.
                if (model.BankSize == null)
                    model.BankSize = "1";
                return model.BankSize;
            }
            set
            {
                model.BankSize = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BankSize"));

                Model.ModelStatus.Modified = true;
            }
        }
        public ObservableCollection<ActionViewModel> Actions
        {
            get
            {
                return actions;
            }
        }


        /// <summary>
        /// Rebuilds the model array in collection order on every add, remove, move or replace. For
        /// example, removing the second of three actions leaves a two-element array holding the
        /// first and third. An empty collection stores null rather than an empty array, and that
        /// branch does not touch the modified flag, so the delete command sets the flag itself.
        /// </summary>
        private void actionDefinitions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {

            if (Actions.Count == 0)
            {
                model.Action = null;
            }
            else
            {

                Model.Action[] actionModels = new Model.Action[Actions.Count];

                int index = 0;

                foreach (ActionViewModel vm in actions)
                {
                    actionModels[index++] = vm.theModel;
                }

                model.Action = actionModels;

                Model.ModelStatus.Modified = true;
            }
        }



        private RelayCommand _renameControlSurfaceDefinitionCommand;
        public ICommand Cmd_Rename
        {
            get
            {
                if (_renameControlSurfaceDefinitionCommand == null)
                {
                    // The parameter must be a cmd_rename_info; any other type becomes null through
                    // the as cast.
                    _renameControlSurfaceDefinitionCommand =
                        new RelayCommand(param => cmdexe_Rename(param as cmd_rename_info), param => cmdcan_Rename());

                }
                return _renameControlSurfaceDefinitionCommand;
            }
        }
        private bool cmdcan_Rename()
        {
            return true;
        }
        /// <summary>
        /// Carries both the target view model and the new name, so the rename can be applied to a
        /// surface other than the one holding the command.
        /// </summary>
        public class cmd_rename_info
        {
            public ControlSurfaceViewModel selectedControlSurfaceDefinition;
            public String newName;
        }
        private void cmdexe_Rename(cmd_rename_info parameter)
        {

            // Goes through the target's Name setter, which also notifies and marks the model
            // modified.
            parameter.selectedControlSurfaceDefinition.Name = parameter.newName;

            Model.ModelStatus.Modified = true;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Name"));
        }

        private RelayCommand _deleteActionDefinitionCommand;
        public ICommand Cmd_Action_Delete
        {
            get
            {
                if (_deleteActionDefinitionCommand == null)
                {
                    _deleteActionDefinitionCommand =
                        new RelayCommand(param => cmdexe_Action_Delete(param as ActionViewModel), param => cmdcan_Action_Delete(param as ActionViewModel));

                }
                return _deleteActionDefinitionCommand;
            }
        }
        /// <summary>
        /// Disables deletion when nothing is selected or the parameter is not an ActionViewModel.
        /// </summary>
        private bool cmdcan_Action_Delete(ActionViewModel parameter)
        {
            return parameter != null;
        }
        private void cmdexe_Action_Delete(ActionViewModel parameter)
        {
            // Removing raises CollectionChanged, which rewrites the model's action array.
            Actions.Remove(parameter);

            Model.ModelStatus.Modified = true;
        }
        private RelayCommand _createActionCommand;

        public ICommand Cmd_Action_Create
        {
            get
            {
                if (_createActionCommand == null)
                {
                    _createActionCommand =
                        new RelayCommand(param => cmdexe_Action_Create(param as ControlSurfaceViewModel), param => cmdcan_Action_Create());

                }
                return _createActionCommand;
            }
        }
        private bool cmdcan_Action_Create()
        {
            return true;
        }
        /// <summary>
        /// A new action starts as a simple assignment with fixed default values. Adding it triggers
        /// the array rebuild, so the model gets the action at the end of its array.
        /// </summary>
        private void cmdexe_Action_Create(Object unused)
        {

            Model.Action action = new Model.Action();

            action.Kind = Model.ActionKind.ActionSimpleAssign;
            action.Param1 = "1";
            action.Param2 = "0";
            action.Ch = "1";
            action.Action1 = "NoAction";

            ActionViewModel adv = new ActionViewModel(action);

            Actions.Add(adv);


            Model.ModelStatus.Modified = true;
        }



        public event PropertyChangedEventHandler PropertyChanged;

    }

}
