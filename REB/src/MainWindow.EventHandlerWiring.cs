/*
 * Subscribes the main window's event handlers to its menus, combo boxes, check boxes, images,
 * buttons and text boxes in one pass, covering the window itself, the old-structure upper and
 * bottom layers, the new structure, and the load inputs. Many controls share one handler: a single
 * handler serves both Checked and Unchecked, both MouseEnter and MouseLeave, and the matching
 * controls of several layers. Text boxes go through two small helpers that attach the same focus
 * handlers and differ only in the KeyDown filter, integer or decimal. Because every subscription
 * uses +=, the wiring must run exactly once per window, after all control fields are set.
 */
using System;
using System.Windows;

namespace REB
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Every control field referenced here must already be assigned when this runs. A null
        /// field throws NullReferenceException at its += line and leaves every later control
        /// unwired. Calling the method a second time would attach each handler again, so every
        /// event would then run its handler twice.
        /// </summary>
        private void ConnectEventHandlers()
        {
            // REBHome is pointed at the window itself before the next two lines subscribe through
            // it; with the assignment moved below them, they would dereference whatever REBHome
            // held before.
            this.REBHome = this;
            this.REBHome.Closing += new System.ComponentModel.CancelEventHandler(this.REB_Closing);
            this.REBHome.ContentRendered += new System.EventHandler(this.REBHome_ContentRendered);

            // Each menu item has its own Click handler. Only the Project Data item has no shared
            // logic with any other control here.
            this.mnuSave.Click += new System.Windows.RoutedEventHandler(this.mnuSave_Click);
            this.mnuOpen.Click += new System.Windows.RoutedEventHandler(this.mnuOpen_Click);
            this.mnuNew.Click += new System.Windows.RoutedEventHandler(this.mnuNew_Click);
            this.mnuSettings.Click += new System.Windows.RoutedEventHandler(this.mnuSettings_Click);
            this.mnuExit.Click += new System.Windows.RoutedEventHandler(this.mnuExit_Click);
            this.mnuProjectData.Click += new System.Windows.RoutedEventHandler(this.mnuProjectData_Click);

            // MouseLeave is bound to the same winFormHost_MouseEnter handler as MouseEnter, so
            // that handler runs on both entering and leaving, and any change to it affects both
            // transitions.
            this.winFormHost.MouseEnter += new System.Windows.Input.MouseEventHandler(this.winFormHost_MouseEnter);
            this.winFormHost.MouseLeave += new System.Windows.Input.MouseEventHandler(this.winFormHost_MouseEnter);

            this.cmbSelectedProduct.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSelectedProduct_SelectionChanged);
            this.cmbDesignMethod.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbDesignMethod_SelectionChanged);

            // Like the form host, this image sends both MouseEnter and MouseLeave to
            // imgSelectedProduct_MouseEnter. MouseDown goes to its own handler.
            this.imgSelectedProduct.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.imgSelectedProduct_MouseDown);
            this.imgSelectedProduct.MouseEnter += new System.Windows.Input.MouseEventHandler(this.imgSelectedProduct_MouseEnter);
            this.imgSelectedProduct.MouseLeave += new System.Windows.Input.MouseEventHandler(this.imgSelectedProduct_MouseEnter);

            // The ETA image repeats the selected-product pattern: one click handler, plus one
            // handler for both entering and leaving.
            this.imgETA.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.imgETA_MouseDown);
            this.imgETA.MouseEnter += new System.Windows.Input.MouseEventHandler(this.imgETA_MouseEnter);
            this.imgETA.MouseLeave += new System.Windows.Input.MouseEventHandler(this.imgETA_MouseEnter);

            this.btnPdf.Click += new System.Windows.RoutedEventHandler(this.btnPdf_Click);

            // Old structure, upper layer
            this.chkOSUpperLayer.Checked += new System.Windows.RoutedEventHandler(this.chkOSLayer_Checked);
            // Unchecked goes to the same chkOSLayer_Checked handler as Checked, so the handler
            // fires for both states. That handler also serves chkOSBottomLayer below, so it is
            // shared by both old-structure layers.
            this.chkOSUpperLayer.Unchecked += new System.Windows.RoutedEventHandler(this.chkOSLayer_Checked);
            this.btnOSExtendUpperLayer.Click += new System.Windows.RoutedEventHandler(this.btnOSExtendUpperLayer_Click);

            // chkReinforcement_Checked is shared by six check boxes: longitudinal and transverse
            // for each old-structure layer, and longitudinal for each new-structure layer. It is
            // bound for both Checked and Unchecked, so changing it alters all six and both states.
            this.chkOSULongitudinal.Checked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.chkOSULongitudinal.Unchecked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.cmbOSULdiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSULdiameter_SelectionChanged);
            // cmbSpacing_SelectionChanged is shared by the six spacing combo boxes of the old and
            // new layers, while each diameter combo box keeps its own handler.
            this.cmbOSULSS.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSpacing_SelectionChanged);
            // Number, side cover and top cover for this bar direction are integer inputs. Each
            // gets the same focus handlers and the integer key filter through
            // ConnectIntegerTextBox.
            this.ConnectIntegerTextBox(this.txtOSULN);
            this.ConnectIntegerTextBox(this.txtOSULsideConcCover);
            this.ConnectIntegerTextBox(this.txtOSULtocConcCover);
            this.btnExtendOSULongintudinal.Click += new System.Windows.RoutedEventHandler(this.btnExtendOSULongintudinal_Click);
            this.cmbOSULinputType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSULinputType_SelectionChanged);

            this.chkOSUTransverse.Checked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.chkOSUTransverse.Unchecked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            // The transverse bars of the upper layer mirror the longitudinal block above: a shared
            // check box handler, their own diameter handler, the shared spacing handler, three
            // integer boxes, an extend button and an input-type handler.
            this.cmbOSUTdiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSUTdiameter_SelectionChanged);
            this.cmbOSUTSS.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSpacing_SelectionChanged);
            this.ConnectIntegerTextBox(this.txtOSUTN);
            this.ConnectIntegerTextBox(this.txtOSUTsideConcCover);
            this.ConnectIntegerTextBox(this.txtOSUTtopConcCover);
            this.btnExtendOSUTransverse.Click += new System.Windows.RoutedEventHandler(this.btnExtendOSUTransverse_Click);
            this.cmbOSUTinputType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSUTinputType_SelectionChanged);

            // Bond condition and the straight selection are wired once per layer, not per bar
            // direction. The bottom layer repeats this below with its own handlers.
            this.cmbOSUBondContion.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSUBondContion_SelectionChanged);
            this.cmbOSUStraight.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSUStraight_SelectionChanged);

            // Old structure, bottom layer
            this.chkOSBottomLayer.Checked += new System.Windows.RoutedEventHandler(this.chkOSLayer_Checked);
            this.chkOSBottomLayer.Unchecked += new System.Windows.RoutedEventHandler(this.chkOSLayer_Checked);
            this.btnOSExtendBottomLayer.Click += new System.Windows.RoutedEventHandler(this.btnOSExtendBottomLayer_Click);

            // The bottom layer's longitudinal and transverse blocks follow the same pattern as the
            // upper layer, each with its own diameter, input-type and extend-button handlers.
            this.chkOSBLongitudinal.Checked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.chkOSBLongitudinal.Unchecked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.cmbOSBLdiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSBLdiameter_SelectionChanged);
            this.cmbOSBLSS.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSpacing_SelectionChanged);
            this.ConnectIntegerTextBox(this.txtOSBLn);
            this.ConnectIntegerTextBox(this.txtOSBLsideConcCover);
            this.ConnectIntegerTextBox(this.txtOSBLtopConcCover);
            this.cmbOSBLinputType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSBLinputType_SelectionChanged);
            this.btnExtendOSBLongintudinal.Click += new System.Windows.RoutedEventHandler(this.btnExtendOSBLongintudinal_Click);

            this.chkOSBTransverse.Checked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.chkOSBTransverse.Unchecked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.cmbOSBTdiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSBTdiameter_SelectionChanged);
            this.cmbOSBTSS.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSpacing_SelectionChanged);
            this.ConnectIntegerTextBox(this.txtOSBTn);
            this.ConnectIntegerTextBox(this.txtOSBTsideConcCover);
            this.ConnectIntegerTextBox(this.txtOSBTtopConcCover);
            this.cmbOSBTinputType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSBTinputType_SelectionChanged);
            this.btnExtendOSBTransverse.Click += new System.Windows.RoutedEventHandler(this.btnExtendOSBTransverse_Click);

            this.cmbOSBBondContion.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSBBondContion_SelectionChanged);
            this.cmbOSBStraight.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSBStraight_SelectionChanged);

            // Old structure, rebar type, concrete, verification, dimensions
            this.btnOSRebarType.Click += new System.Windows.RoutedEventHandler(this.btnOSRebarType_Click);
            // The old-structure rebar type has both a button and a combo box, each with its own
            // handler. The new structure below has a matching pair.
            this.cmbOSRebarType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbOSRebarType_SelectionChanged);

            this.cmbConcreteClass.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbConcreteClass_SelectionChanged);
            // The short-term and long-term fields go through the integer helper, so they get the
            // integer key filter, not the decimal one.
            this.ConnectIntegerTextBox(this.txtShortTerm);
            this.ConnectIntegerTextBox(this.txtLongTerm);

            // chkVerification_Checked runs for both check and uncheck. The cover-to-front-face box
            // next to it is an ordinary integer input.
            this.chkVerification.Checked += new System.Windows.RoutedEventHandler(this.chkVerification_Checked);
            this.chkVerification.Unchecked += new System.Windows.RoutedEventHandler(this.chkVerification_Checked);
            this.ConnectIntegerTextBox(this.txtOSCoverToFrontFace);

            // The five old-structure dimensions, length, width, thickness and the support's two
            // sizes, are all integer inputs.
            this.ConnectIntegerTextBox(this.txtOSlength);
            this.ConnectIntegerTextBox(this.txtOSwidth);
            this.ConnectIntegerTextBox(this.txtOSthickness);
            this.ConnectIntegerTextBox(this.txtOSsupportW);
            this.ConnectIntegerTextBox(this.txtOSsupportH);

            // New structure
            this.ConnectIntegerTextBox(this.txtNSwidth);
            this.ConnectIntegerTextBox(this.txtNSthickness);

            // The new-structure layers share chkNSLayer_Checked for both states and both layers.
            // Unlike the old structure, each layer wires only longitudinal bar controls plus an
            // installation-length option.
            this.chkNSUpperLayer.Checked += new System.Windows.RoutedEventHandler(this.chkNSLayer_Checked);
            this.chkNSUpperLayer.Unchecked += new System.Windows.RoutedEventHandler(this.chkNSLayer_Checked);
            this.btnNSExtendUpperLayer.Click += new System.Windows.RoutedEventHandler(this.btnNSExtendUpperLayer_Click);

            this.chkNSULongitudinal.Checked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.chkNSULongitudinal.Unchecked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.cmbNSULdiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSULdiameter_SelectionChanged);
            this.cmbNSULSS.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSpacing_SelectionChanged);
            this.ConnectIntegerTextBox(this.txtNSULN);
            this.ConnectIntegerTextBox(this.txtNSULsideConcCover);
            this.ConnectIntegerTextBox(this.txtNSULtocConcCover);
            this.cmbNSULinputType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSULinputType_SelectionChanged);

            this.cmbNSUBondContion.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSUBondContion_SelectionChanged);
            // The installation-length check box uses one handler for both states, and its value
            // box is wired separately as an integer input. The bottom layer repeats this pair with
            // its own handler.
            this.chkNSUinstallationLength.Checked += new System.Windows.RoutedEventHandler(this.chkNSUinstallationLength_Checked);
            this.chkNSUinstallationLength.Unchecked += new System.Windows.RoutedEventHandler(this.chkNSUinstallationLength_Checked);
            this.ConnectIntegerTextBox(this.txtNSUinstallationLength);

            this.chkNSBottomLayer.Checked += new System.Windows.RoutedEventHandler(this.chkNSLayer_Checked);
            this.chkNSBottomLayer.Unchecked += new System.Windows.RoutedEventHandler(this.chkNSLayer_Checked);
            this.btnNSExtendBottomLayer.Click += new System.Windows.RoutedEventHandler(this.btnNSExtendBottomLayer_Click);

            this.chkNSBLongitudinal.Checked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.chkNSBLongitudinal.Unchecked += new System.Windows.RoutedEventHandler(this.chkReinforcement_Checked);
            this.cmbNSBLdiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSBLdiameter_SelectionChanged);
            this.cmbNSBLSS.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSpacing_SelectionChanged);
            this.ConnectIntegerTextBox(this.txtNSBLN);
            this.ConnectIntegerTextBox(this.txtNSBLsideConcCover);
            this.ConnectIntegerTextBox(this.txtNSBLtopConcCover);
            this.cmbNSBLinputType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSBLinputType_SelectionChanged);

            this.cmbNSBBondContion.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSBBondContion_SelectionChanged);
            this.chkNSBinstallationLength.Checked += new System.Windows.RoutedEventHandler(this.chkNSBinstallationLength_Checked);
            this.chkNSBinstallationLength.Unchecked += new System.Windows.RoutedEventHandler(this.chkNSBinstallationLength_Checked);
            this.ConnectIntegerTextBox(this.txtNSBinstallationLength);

            // Movement in Y and Z are integer inputs with no handler of their own beyond the
            // shared focus and key handlers.
            this.ConnectIntegerTextBox(this.txtNSYmovement);
            this.ConnectIntegerTextBox(this.txtNSZmovement);

            // The drilling-aid check box and the drilling-method combo box each have a dedicated
            // handler; the check box fires it for both states.
            this.chkNSDrillingAid.Checked += new System.Windows.RoutedEventHandler(this.chkNSDrillingAid_Checked);
            this.chkNSDrillingAid.Unchecked += new System.Windows.RoutedEventHandler(this.chkNSDrillingAid_Checked);
            this.cmbNSDrillingMethod.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSDrillingMethod_SelectionChanged);

            this.btnNSRebarType.Click += new System.Windows.RoutedEventHandler(this.btnNSRebarType_Click);
            this.cmbNSRebarType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbNSRebarType_SelectionChanged);

            this.ConnectIntegerTextBox(this.txtNSinclinationOfCompression);
            this.ConnectIntegerTextBox(this.txtNSLengthB);
            // Shear reinforcement and envelope each use one handler for both Checked and
            // Unchecked.
            this.chkShearReinforcement.Checked += new System.Windows.RoutedEventHandler(this.chkShearReinforcement_Checked);
            this.chkShearReinforcement.Unchecked += new System.Windows.RoutedEventHandler(this.chkShearReinforcement_Checked);
            this.chkEnvelope.Checked += new System.Windows.RoutedEventHandler(this.chkEnvelope_Checked);
            this.chkEnvelope.Unchecked += new System.Windows.RoutedEventHandler(this.chkEnvelope_Checked);

            // Loads
            this.txtNormalForce.LostFocus += new System.Windows.RoutedEventHandler(this.txt_LostFocus);
            // The normal-force box is wired by hand, not through ConnectDecimalTextBox. It
            // subscribes MouseUp where the helper subscribes GotFocus, so switching it to the
            // helper would change which events reach txt_GotFocus. One txt_GotFocus method can
            // bind to MouseButtonEventHandler, RoutedEventHandler and
            // KeyboardFocusChangedEventHandler because delegate contravariance lets its args
            // parameter be a common base of all three argument types.
            this.txtNormalForce.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.txt_GotFocus);
            this.txtNormalForce.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.txt_GotFocus);
            this.txtNormalForce.KeyDown += new System.Windows.Input.KeyEventHandler(this.txtDecimal_KeyDown);
            // Moment, shear force and transverse pressure take decimal input, so they use the
            // decimal key filter.
            this.ConnectDecimalTextBox(this.txtMoment);
            this.ConnectDecimalTextBox(this.txtShearForce);
            this.ConnectDecimalTextBox(this.txtTrasversePressure);

            this.btnScreenshot.Click += new System.Windows.RoutedEventHandler(this.btnScreenshot_Click);
        }

        /// <summary>
        /// Attaches the shared lost-focus and got-focus handlers plus the integer KeyDown filter.
        /// It is the only place integer boxes differ from decimal ones.
        /// </summary>
        private void ConnectIntegerTextBox(System.Windows.Controls.TextBox textBox)
        {
            textBox.LostFocus += new System.Windows.RoutedEventHandler(this.txt_LostFocus);
            // Both GotFocus and GotKeyboardFocus go to txt_GotFocus. When a box gains keyboard
            // focus it normally also gains logical focus, so the handler can run twice for one
            // focus change and needs to tolerate a repeat.
            textBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
            textBox.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.txt_GotFocus);
            textBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.txtInteger_KeyDown);
        }

        /// <summary>
        /// Identical to ConnectIntegerTextBox except that KeyDown goes to txtDecimal_KeyDown.
        /// Changes to the shared focus wiring must be made in both helpers and in the hand-wired
        /// normal-force box.
        /// </summary>
        private void ConnectDecimalTextBox(System.Windows.Controls.TextBox textBox)
        {
            textBox.LostFocus += new System.Windows.RoutedEventHandler(this.txt_LostFocus);
            textBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
            textBox.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.txt_GotFocus);
            textBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.txtDecimal_KeyDown);
        }
    }
}
