/*
 * Holds the root Model.ControlSurfaces document and a matching ObservableCollection of
 * ControlSurfaceViewModel for the view, and keeps the model's surface array in step with that
 * collection. Loading first offers to save unsaved changes, then reads an XML file into a new
 * model, replaces the collection and announces the change. Saving writes the current model as XML
 * to a given path, or else to the last path used. That path starts as a fixed file in the user's
 * application-data folder. The shared Model.ModelStatus.Modified flag decides whether Save is
 * enabled and whether a save is needed, and a successful save or load clears it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace ViewModel
{
    public class MainViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Replaced as a whole by each successful load; the surface view models then wrap objects
        /// from the new model.
        /// </summary>
        private Model.ControlSurfaces model;
        private ObservableCollection<ControlSurfaceViewModel> controlSurfaces = new ObservableCollection<ControlSurfaceViewModel>();
        /// <summary>
        /// Default save target, updated after every successful save or load, so a later save
        /// without a path goes to the last file used.
        /// </summary>
        private String theFilePath;

        public MainViewModel()
        {
            model = new Model.ControlSurfaces();
            controlSurfaces.CollectionChanged += new NotifyCollectionChangedEventHandler(controlSurfaceDefinitions_CollectionChanged);

            String appData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Built by joining strings with a backslash, so it assumes a Windows path. The folder
            // must already exist for a save to it to succeed.
            theFilePath = appData + @"\teltator\forte 2\MyControlSurfaceDefinitions.xml";
        }

        public ObservableCollection<ControlSurfaceViewModel> ControlSurfaces
        {
            get
            {
                return controlSurfaces;
            }
        }


        /// <summary>
        /// Uses the same rebuild as for actions: the model array is regenerated in collection
        /// order, and an empty collection stores null without setting the modified flag.
        /// </summary>
        private void controlSurfaceDefinitions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {

            if (controlSurfaces.Count == 0)
            {
                model.ControlSurface = null;
            }
            else
            {

                Model.ControlSurface[] surfaceModels = new Model.ControlSurface[controlSurfaces.Count];

                int index = 0;

                foreach (ControlSurfaceViewModel vm in controlSurfaces)
                {
                    surfaceModels[index++] = vm.theModel;
                }

                model.ControlSurface = surfaceModels;

                Model.ModelStatus.Modified = true;
            }
        }


        private RelayCommand _saveControlSurfaceDefnFileCommand;
        public ICommand Cmd_File_Save
        {
            get
            {
                if (_saveControlSurfaceDefnFileCommand == null)
                {
                    _saveControlSurfaceDefnFileCommand =
                        new RelayCommand(param => cmdexe_File_Save(param as cmd_save_info), param => cmdcan_File_Save());

                }
                return _saveControlSurfaceDefnFileCommand;
            }
        }
        private bool cmdcan_File_Save()
        {
            return Model.ModelStatus.Modified;
        }
        public class cmd_save_info
        {
            /// <summary>
            /// eSaveIfModifiedWithPrompt asks with a Yes/No box and saves only on Yes.
            /// </summary>
            public enum emode  { eSaveUnconditionally, eSaveIfModified, eSaveIfModifiedWithPrompt };
            /// <summary>
            /// When null, the save goes to theFilePath.
            /// </summary>
            public String filepath;

            public emode mode;
        }
        private void cmdexe_File_Save(cmd_save_info saveInfo)
        {
            bool doSave = false;

            if (saveInfo == null)
            {
                saveInfo = new cmd_save_info();
                saveInfo.mode = cmd_save_info.emode.eSaveUnconditionally;
            }

            // Decides doSave. For example, eSaveIfModified with nothing modified leaves doSave
            // false, and the method ends without writing. An unrecognised mode value returns at
            // once.
            switch (saveInfo.mode)
            {
                default:
                    return;

                case cmd_save_info.emode.eSaveUnconditionally:
                    doSave = true;
                    break;

                case cmd_save_info.emode.eSaveIfModified:
                    doSave = Model.ModelStatus.Modified;
                    break;

                case cmd_save_info.emode.eSaveIfModifiedWithPrompt:
                    if (Model.ModelStatus.Modified)
                    {
                        System.Windows.MessageBoxResult stat = System.Windows.MessageBox.Show("Do you wish to save your changes?", "Forte Control Surface Definition Editor",
                             System.Windows.MessageBoxButton.YesNo);

                        if (stat == System.Windows.MessageBoxResult.Yes)
                            doSave = Model.ModelStatus.Modified;
                    }
                    break;
            }

            if (doSave)
            {
                String path = theFilePath;

                if (saveInfo.filepath != null)
                    path = saveInfo.filepath;

                try
                {
                    System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(Model.ControlSurfaces));
                    // FileMode.Create makes a new file or truncates an existing one before
                    // writing.
                    using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
                    {
                        // Make the output good and readable
                        System.Xml.XmlTextWriter txtWriter = new System.Xml.XmlTextWriter(fs, Encoding.UTF8);
                        txtWriter.Formatting = System.Xml.Formatting.Indented;
                        txtWriter.Flush();
                        fs.Position = 0;

                        // Serializes the whole root model through the indented writer.
                        xml.Serialize(txtWriter, model);
                        fs.Flush();
                        fs.Close();
                    }

                    // Cleared only after the write succeeds. On an exception the flag stays set,
                    // and the error is shown in a message box instead of being thrown.
                    Model.ModelStatus.Modified = false;

                    // A save to a new path makes that path the default for later saves.
                    theFilePath = path;

                }
                catch (Exception ee)
                {
                    String str = "Failed to save " + path + ".  Error = " + ee.Message;

                    System.Windows.MessageBox.Show(str);
                }

            }

        }

        private RelayCommand _loadControlSurfaceDefnFileCommand;
        public ICommand Cmd_File_Load
        {
            get
            {
                if (_loadControlSurfaceDefnFileCommand == null)
                {
                    _loadControlSurfaceDefnFileCommand =
                        new RelayCommand(param => cmdexe_File_Load(param as String), param => cmdcan_File_Load());

                }
                return _loadControlSurfaceDefnFileCommand;
            }
        }
        private bool cmdcan_File_Load()
        {
            return true;
        }

        private void cmdexe_File_Load(String filepath)
        {
            if (filepath == null)
            {
                String appData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                filepath = appData + @"\teltator\forte 2\MyControlSurfaceDefinitions.xml";
            }

            // CanExecute is true only when the model is modified, so the prompt appears only when
            // there are unsaved changes. Answering No discards them once the load succeeds.
            if (Cmd_File_Save.CanExecute(null))
            {
                cmd_save_info save_info = new cmd_save_info();
                save_info.mode = cmd_save_info.emode.eSaveIfModifiedWithPrompt;

                cmdexe_File_Save(save_info);

            }

            try
            {
                System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(Model.ControlSurfaces));
                using (System.IO.FileStream fs = new System.IO.FileStream(filepath, System.IO.FileMode.Open))
                {
                    System.Xml.XmlTextReader txtReader = new System.Xml.XmlTextReader(fs);
                    // With no resolver set, the reader does not fetch external resources
                    // referenced by the document.
                    txtReader.XmlResolver = null;

                    // If this throws, the catch below reports it, and the old model, collection
                    // and path stay in place.
                    model = (Model.ControlSurfaces)xml.Deserialize(txtReader);

                    fs.Close();
                }

                // Cleared only once the file has been read, so a failed load keeps unsaved
                // changes marked.
                Model.ModelStatus.Modified = false;
                theFilePath = filepath;


                // A new collection replaces the old one, so the view sees it only through the
                // ControlSurfaces notification below. The handler on the old collection does not
                // carry over and is hooked again below.
                controlSurfaces = new ObservableCollection<ControlSurfaceViewModel>();

                // A file with no surfaces leaves the model array null and the collection empty.
                if (model.ControlSurface != null)

                    foreach (Model.ControlSurface md in model.ControlSurface)
                    {
                        ControlSurfaceViewModel vmd = new ControlSurfaceViewModel(md);
                        controlSurfaces.Add(vmd);
                    }


                // Hooked after filling, so loading itself does not mark the model modified. The
                // constructor hooks the first collection, so surfaces made before any load also
                // reach the model.
                controlSurfaces.CollectionChanged += new NotifyCollectionChangedEventHandler(controlSurfaceDefinitions_CollectionChanged);

                if (PropertyChanged != null)
                {
                    // Needed because the property now returns a different collection object.
                    PropertyChanged(this, new PropertyChangedEventArgs("ControlSurfaces"));
                }

            }
            catch (Exception ee)
            {
                String str = "Failed to load " + filepath + ".  Error = " + ee.Message;

                System.Windows.MessageBox.Show(str);
            }
        }

        private RelayCommand _undoCommand;
        public ICommand Cmd_Undo
        {
            get
            {
                if (_undoCommand == null)
                {
                    _undoCommand =
                        new RelayCommand(param => cmdexe_Undo(), param => cmdcan_Undo());

                }
                return _undoCommand;
            }
        }
        private bool cmdcan_Undo()
        {
            // Returns false, which keeps the undo command disabled.
            return false;
        }
        private void cmdexe_Undo()
        {

        }

        private RelayCommand _deleteControlSurfaceCommand;

        public ICommand Cmd_ControlSurface_Delete
        {
            get
            {
                if (_deleteControlSurfaceCommand == null)
                {
                    _deleteControlSurfaceCommand =
                        new RelayCommand(param => cmdexe_ControlSurface_Delete(param as ControlSurfaceViewModel), param => cmdcan_ControlSurface_Delete(param as ControlSurfaceViewModel));

                }
                return _deleteControlSurfaceCommand;
            }
        }
        private bool cmdcan_ControlSurface_Delete(ControlSurfaceViewModel parameter)
        {
            // Needs a ControlSurfaceViewModel; anything else disables the command.
            return parameter != null;
        }
        private void cmdexe_ControlSurface_Delete(ControlSurfaceViewModel parameter)
        {
            // Removing raises CollectionChanged, which rewrites the model's surface array.
            ControlSurfaces.Remove(parameter);
            Model.ModelStatus.Modified = true;
        }
        private RelayCommand _createControlSurfaceCommand;
        /// <summary>
        /// Static, so numbering is shared by all MainViewModel instances and is not reset by
        /// loading. Successive creations are named "New Control Surface 1", "New Control Surface 2"
        /// and so on.
        /// </summary>
        private static int createIndex = 1;

        public ICommand Cmd_ControlSurface_Create
        {
            get
            {
                if (_createControlSurfaceCommand == null)
                {
                    _createControlSurfaceCommand =
                        new RelayCommand(param => cmdexe_ControlSurface_Create(param as ControlSurfaceViewModel), param => cmdcan_ControlSurface_Create());

                }
                return _createControlSurfaceCommand;
            }
        }
        private bool cmdcan_ControlSurface_Create()
        {
            return true;
        }
        private void cmdexe_ControlSurface_Create(Object unused)
        {
            // A new surface starts enabled, with a bank size of "1", the first entry in BankSizes.
            Model.ControlSurface surface = new Model.ControlSurface();

            surface.Name = "New Control Surface " + createIndex++;
            surface.Enabled = "1";
            surface.BankSize = "1";

            ControlSurfaceViewModel cdv = new ControlSurfaceViewModel(surface);

            ControlSurfaces.Add(cdv);

            Model.ModelStatus.Modified = true;
        }


        public event PropertyChangedEventHandler PropertyChanged;

    }
}
