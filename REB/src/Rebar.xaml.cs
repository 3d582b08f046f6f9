/*
 * A WPF window for listing, adding, editing and removing rebar entries (a name and three numbers)
 * and for choosing one to hand back to the caller. rebarList holds read-only entries built from
 * the dbRebars passed in, followed by user entries read as one JSON object per line from a config
 * file. Only user entries are written back to that file. Selecting a grid row loads its values
 * into the text boxes and locks them for database entries. Save builds a RebarView from the boxes,
 * and isNew decides whether btnSave_Click appends it or replaces the selected row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.IO;

namespace REB
{
    /// <summary>
    /// Interaction logic for Rebar.xaml
    /// </summary>
    public partial class Rebar : Window
    {
        private MainWindow _parent;

        /// <summary>
        /// Bound as the grid's ItemsSource. A plain List raises no change notifications, so each
        /// add, replace or remove is followed by grdrebar.Items.Refresh.
        /// </summary>
        private List<RebarView> rebarList = new List<RebarView>();
        /// <summary>
        /// Id of the row stored by the most recent successful save.
        /// </summary>
        public int ID;
        /// <summary>
        /// False after New until a complete Save. While it is false, closing asks for confirmation.
        /// </summary>
        public bool saved = true;
        /// <summary>
        /// True: the next save appends a row whose id is one above the last row's. False: the next
        /// save replaces the selected row and keeps its id.
        /// </summary>
        public bool isNew = false;
        /// <summary>
        /// Null until Select is clicked with a row selected. It is a copy of that row, readable
        /// after the window closes.
        /// </summary>
        public RebarView selectedRebar;
        public List<REB.Data.RebarType> dbRebars = new List<REB.Data.RebarType>();

        public string configFile = "rebar.config";
        /// <summary>
        /// The file path is directoryPath + configFile. directoryPath already ends in a backslash,
        /// so configFile must be a bare file name.
        /// </summary>
        public string directoryPath = Helper.Helper.REBunpackDirectory + @"\saved_config\";

        /// <summary>
        /// dbRebars is stored here but only turned into rows by Loadrebars in the Loaded handler.
        /// </summary>
        public Rebar(MainWindow main, List<REB.Data.RebarType> reb)
        {
            _parent = main;
            dbRebars = reb;
            InitializeComponent();
            TextBoxHandlers();
            TranslateForm();
        }
        /// <summary>
        /// Question Box mouse catcher
        /// </summary>
        private void TextBoxHandlers()
        {
            txtEuk.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtFtk.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtFyk.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtName.MouseEnter += new MouseEventHandler(txt_MouseEnter);

            txtEuk.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtFtk.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtFyk.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtName.MouseLeave += new MouseEventHandler(txt_MouseEnter);
        }
        /// <summary>
        /// Question Box mouse catcher
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Enter and Leave share this handler. IsMouseOver tells them apart, and the
            // application-wide override must go back to Arrow on leave.
            if (((TextBox)sender).IsMouseOver)
            {
                Mouse.OverrideCursor = Cursors.IBeam;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }


        private void winrebar_Loaded(object sender, RoutedEventArgs e)
        {
            // The window opens in new-entry mode: Save is enabled, and New, Select and Remove stay
            // disabled until a row is picked.
            btnNew.IsEnabled = false;
            isNew = true;
            btnSave.IsEnabled = true;
            btnClose.IsEnabled = true;
            btnSelect.IsEnabled = false;
            btnRemove.IsEnabled = false;

            // rebarList is filled in place before it is bound, so the grid shows it without a
            // refresh. If the folder or file is missing, the false result is ignored and only the
            // database rows appear.
            Loadrebars(this.configFile);
            grdrebar.ItemsSource = rebarList;

            TranslateForm();
            // Must follow every change of enabled state, because dimming is set per control and
            // does not follow IsEnabled by itself.
            SetElementsOpacity(grdRebarForm);
        }
        private void TranslateForm()
        {
            this.Title = Helper.Helper.getWords("935");
            btnNew.Content = Helper.Helper.getWords("0737");
            btnClose.Content = Helper.Helper.getWords("0156");
            btnRemove.Content = Helper.Helper.getWords("0810");
            btnSave.Content = Helper.Helper.getWords("0747");
            btnSelect.Content = Helper.Helper.getWords("1064");

            gvcName.Header = Helper.Helper.getWords("0400");
            lblName.Content = Helper.Helper.getWords("0400");
        }
        public void TextBoxReset()
        {
            txtName.IsEnabled = true;
            txtFyk.IsEnabled = true;
            txtFtk.IsEnabled = true;
            txtEuk.IsEnabled = true;

            txtName.Text = "";
            txtFyk.Text = "";
            txtFtk.Text = "";
            txtEuk.Text = "";
        }

        private void LoadData()
        {
            // Callers must ensure SelectedIndex is at least 0, or the indexing throws. Numbers are
            // shown using double.ToString in the current culture.
            txtName.Text = rebarList[grdrebar.SelectedIndex].rebarName;
            txtFyk.Text = rebarList[grdrebar.SelectedIndex].rebarFyk.ToString();
            txtFtk.Text = rebarList[grdrebar.SelectedIndex].rebarFtk.ToString();
            txtEuk.Text = rebarList[grdrebar.SelectedIndex].rebarEuk.ToString();
            SetElementsAbilitation();
        }

        private void SetElementsAbilitation()
        {
            // Database rows lock the boxes, Save and Remove, so they cannot be edited or deleted.
            // User rows unlock all of them.
            if(rebarList[grdrebar.SelectedIndex].dbElement)
            {
                txtName.IsEnabled = false;
                txtFyk.IsEnabled = false;
                txtFtk.IsEnabled = false;
                txtEuk.IsEnabled = false;
                btnRemove.IsEnabled = false;
                btnSave.IsEnabled = false;
            }
            else
            {
                txtName.IsEnabled = true;
                txtFyk.IsEnabled = true;
                txtFtk.IsEnabled = true;
                txtEuk.IsEnabled = true;
                btnRemove.IsEnabled = true;
                btnSave.IsEnabled = true;
            }
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            int index = 0;

            // Save() runs once here to validate and again below to produce the stored object. Both
            // calls read the same boxes, so they agree.
            if (Save() != null)
            {
                if (isNew)
                {
                    // Rows built by Save keep dbElement false, so they stay editable and are
                    // written to the config file.
                    rebarList.Add(new RebarView(Save()));
                    ID = rebarList[rebarList.Count - 1].id;
                    index = rebarList.Count - 1;
                }
                else
                {
                    rebarList[grdrebar.SelectedIndex] = Save();
                    ID = rebarList[grdrebar.SelectedIndex].id;
                    index = grdrebar.SelectedIndex;
                }
                grdrebar.Items.Refresh();
                // For a new row this changes the selection, which fires SelectionChanged and
                // clears isNew. A second save then replaces that row instead of appending another.
                grdrebar.SelectedIndex = index;

                // After every successful save, the whole file is rewritten with all user rows.
                this.Saverebars(this.configFile);
            }

            SetElementsOpacity(grdRebarForm);
            btnRemove.IsEnabled = grdrebar.SelectedIndex >= 0;
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            isNew = true;
            TextBoxReset();
            saved = false;
            btnRemove.IsEnabled = false;
            btnSave.IsEnabled = true;

            SetElementsOpacity(grdRebarForm);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void grdrebar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Select is enabled even when the selection is cleared (index -1). btnSelect_Click
            // checks the index itself.
            btnSelect.IsEnabled = true;

            if (grdrebar.SelectedIndex >= 0)
            {
                btnRemove.IsEnabled = true;
                LoadData();
            }
            btnNew.IsEnabled = true;
            // This also runs when the selection is cleared, so isNew turns false even though the
            // boxes were not reloaded.
            isNew = false;

            SetElementsOpacity(grdRebarForm);
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            if (grdrebar.SelectedIndex >= 0)
            {
                // A fresh copy, so the caller's result does not share the list entry. dbElement is
                // not copied and stays false.
                selectedRebar = new RebarView();
                selectedRebar.id = rebarList[grdrebar.SelectedIndex].id;
                selectedRebar.rebarName = rebarList[grdrebar.SelectedIndex].rebarName;
                selectedRebar.rebarFyk = rebarList[grdrebar.SelectedIndex].rebarFyk;
                selectedRebar.rebarFtk = rebarList[grdrebar.SelectedIndex].rebarFtk;
                selectedRebar.rebarEuk = rebarList[grdrebar.SelectedIndex].rebarEuk;
                
                this.Close();
            }
        }

        /// <summary>
        /// Saving Data into file.
        /// </summary>
        /// <param name="filename">Saving file</param>
        /// <returns>True if saved false otherwise.</returns>
        public bool Saverebars(string filename)
        {
            // Both branches write the same content; the second only creates the missing folder
            // first. StreamWriter with a path overwrites the file. Database rows are skipped, so
            // reloading never duplicates them. I/O errors propagate as exceptions rather than a
            // false return.
            if (Directory.Exists(directoryPath))
            {
                StreamWriter writeFile = new StreamWriter(this.directoryPath + filename);

                for (int n = 0; n < rebarList.Count; n++)
                {
                    if (!rebarList[n].dbElement)
                    {
                        // Exactly one JSON object per line, which is the format Loadrebars reads
                        // back with ReadLine.
                        string stationJsonString = Newtonsoft.Json.JsonConvert.SerializeObject(rebarList[n]);
                        writeFile.WriteLine(stationJsonString);
                    }
                }

                writeFile.Close();
                return true;
            }
            else
            {
                Directory.CreateDirectory(directoryPath);
                StreamWriter writeFile = new StreamWriter(this.directoryPath + filename);

                for (int n = 0; n < rebarList.Count; n++)
                {
                    if (!rebarList[n].dbElement)
                    {
                        string stationJsonString = Newtonsoft.Json.JsonConvert.SerializeObject(rebarList[n]);
                        writeFile.WriteLine(stationJsonString);
                    }
                }

                writeFile.Close();
                return true;
            }
        }

        public bool Loadrebars(string filename)
        {
            // Cleared first so repeated loads do not duplicate rows. Database rows go in before
            // file rows, so they head the grid.
            rebarList.Clear();

            foreach (REB.Data.RebarType rebar in dbRebars)
            {
                // The constructor's default db argument is true, which marks these rows as
                // read-only and keeps them out of the saved file.
                RebarView newRebarView = new RebarView(rebar.ID,
                        rebar.Name,
                        (double)rebar.Fyk,
                        (double)rebar.Ftk,
                        (double)rebar.Euk);
                rebarList.Add(newRebarView);
            }
            {
                // Returns false with only database rows if the folder is missing or the file
                // cannot be opened. Returns true otherwise, even if some lines were skipped.
                if (Directory.Exists(directoryPath))
                {
                    try
                    {
                        // A missing file lands in the catch; a bad line is skipped and the
                        // remaining lines are still read.
                        StreamReader readFile = new StreamReader(this.directoryPath + filename);
                        while (!readFile.EndOfStream)
                        {
                            string line = readFile.ReadLine();
                            RebarView stationData = new RebarView();
                            try
                            {
                                // File rows keep the dbElement value stored in their JSON.
                                // Saverebars only writes rows where it is false, so file rows stay
                                // editable.
                                stationData = Newtonsoft.Json.JsonConvert.DeserializeObject<RebarView>(line);

                                rebarList.Add(stationData);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }
                        readFile.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            // On Yes the selected row is dropped and the file is rewritten at once. Remove is
            // enabled only for a selected user row, so the index is valid.
            if (MessageBox.Show(Helper.Helper.getWords("1141"), Helper.Helper.getWords("0645"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                rebarList.RemoveAt(grdrebar.SelectedIndex);
                TextBoxReset();
                grdrebar.Items.Refresh();
                btnRemove.IsEnabled = false;
                Saverebars(this.configFile);
                // Set after the refresh, which can fire SelectionChanged and clear isNew. This
                // leaves the window ready to add a new entry.
                isNew = true;
            }
            SetElementsOpacity(grdRebarForm);
        }

        private void winrebar_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!saved)
            {
                // Yes saves rebarList and closes, but text still in the boxes and never passed
                // through Save is not included. No cancels the close, so the window stays open.
                if (MessageBox.Show(Helper.Helper.getWords("0874"), Helper.Helper.getWords("0645"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    Saverebars(this.configFile);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Even with nothing pending, the file is rewritten on every close.
                Saverebars(this.configFile);
            }
        }
        /// <summary>
        /// Builds a RebarView from the boxes without changing rebarList. It returns null after a
        /// message if any box is empty.
        /// </summary>
        private RebarView Save()
        {
            RebarView rebarData = new RebarView();
            if (isNew)
            {
                // New ids follow the last row: if the last row's id is 7, the new one is 8. This
                // needs at least one row in rebarList, or the index -1 throws.
                rebarData.id = rebarList[rebarList.Count - 1].id + 1;
            }
            else
            {
                rebarData.id = rebarList[grdrebar.SelectedIndex].id;
            }

            if (txtName.Text != "")
            {
                rebarData.rebarName = txtName.Text;
            }
            if (txtFyk.Text != "")
            {
                // double.Parse uses the current culture and throws FormatException on text it
                // cannot read.
                rebarData.rebarFyk = double.Parse(txtFyk.Text);
            }
            if (txtFtk.Text != "")
            {
                rebarData.rebarFtk = double.Parse(txtFtk.Text);
            }
            if (txtEuk.Text != "")
            {
                rebarData.rebarEuk = double.Parse(txtEuk.Text);
            }

            grdrebar.Items.Refresh();
            // Only a fully filled form counts as saved and enables Select.
            if (txtName.Text != "" && txtFyk.Text != "" && txtFtk.Text != "" && txtEuk.Text != "")
            {
                saved = true;
                btnSelect.IsEnabled = true;
                return rebarData;
            }

            MessageBox.Show(Helper.Helper.getWords("0875"));
            SetElementsOpacity(grdRebarForm);
            return null;
        }

        /// <summary>
        /// Controlla i texboxs che abbiano solo valori decimali.
        /// Controlla che il ,. siano settati solo al posto giusto.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDecimal_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txt = (TextBox)sender;
                // Filtering is left to the Helper methods. CheckCommas returns the corrected text
                // for this key and caret position.
                Helper.Helper.IsNumber(e);

                int pos = txt.CaretIndex;

                //chiamo ciò che segue
                txt.Text = Helper.Helper.CheckCommas(e, txt.Text, pos);

                //correzione per ButtonKeyUp
                if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                {
                    // Assigning Text moves the caret, so after a separator key it is put back one
                    // position past where it was.
                    txt.CaretIndex = pos + 1;
                }

                //setto la grandezza massima a 5 cifre se non c'è selezione.
                if (txt.SelectedText.Length <= 0)
                {
                    // The 5-character limit applies only when nothing is selected, since typing
                    // over a selection replaces it rather than lengthening the text.
                    Helper.Helper.CheckStringLength(e, txt.Text, 5);
                }
            }
        }

        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is marked handled once the name is longer than 14 characters, e.g. at 15.
            if (txtName.Text.Length > 14)
            {
                e.Handled = true;
            }
        }

        private void txtrebarEuk_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtName.Text.Length >= 100)
            {
                e.Handled = true;
            }
        }
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only Fyk and Ftk select their whole text on focus, so typing replaces the old value.
            if (txtFyk.IsFocused)
            {
                txtFyk.SelectAll();
            }
            if (txtFtk.IsFocused)
            {
                txtFtk.SelectAll();
            }
        }

        private void btn_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Recurses into nested Grids. Disabled text boxes and buttons get 0.2 opacity and enabled
        /// ones get 1.0. Other element types, and anything inside non-Grid panels, are left
        /// untouched.
        /// </summary>
        private void SetElementsOpacity(Grid grd)
        {
            foreach (UIElement item in grd.Children)
            {
                if (item is TextBox)
                {
                    TextBox txt = (TextBox)item;
                    if (txt.IsEnabled == false)
                    {
                        txt.Opacity = 0.20;
                    }
                    else
                    {
                        txt.Opacity = 1.00;
                    }
                }
                else if (item is Grid)
                {
                    Grid _grd = (Grid)item;
                    SetElementsOpacity(_grd);
                }
                else if (item is Button)
                {
                    Button btn = (Button)item;
                    if (btn.IsEnabled == true)
                    {
                        btn.Opacity = 1.00;
                    }
                    else
                    {
                        btn.Opacity = 0.20;
                    }
                }
            }
        }

    }

    /// <summary>
    /// A row for the grid and the JSON line format of the config file. Property names are the JSON
    /// keys, so renaming one stops existing saved lines from loading that value.
    /// </summary>
    public class RebarView
    {
        public int id { get; set; }
        public string rebarName { get; set; }
        public double rebarFyk { get; set; }
        public double rebarFtk { get; set; }
        public double rebarEuk { get; set; }
        /// <summary>
        /// True for rows from dbRebars and false for user rows. It decides both locking in the form
        /// and whether Saverebars writes the row.
        /// </summary>
        public bool dbElement { get; set; }

        public RebarView() { }
        /// <summary>
        /// Copies all six properties, dbElement included.
        /// </summary>
        public RebarView(RebarView p)
        {
            this.id = p.id;
            this.rebarName = p.rebarName;
            this.rebarFyk = p.rebarFyk;
            this.rebarFtk = p.rebarFtk;
            this.rebarEuk = p.rebarEuk;
            this.dbElement = p.dbElement;
        }
        /// <summary>
        /// db defaults to true, so rows built here count as database rows unless told otherwise.
        /// </summary>
        public RebarView(int id, string rebarname, double fyk, double ftk, double euk, bool db = true)
        {
            this.id = id;
            this.rebarName = rebarname;
            this.rebarFyk = fyk;
            this.rebarFtk = ftk;
            this.rebarEuk = euk;
            this.dbElement = db;
        }
    }
}
