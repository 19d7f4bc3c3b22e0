/*
 * Edits a Window1's devices and learned commands through a three-tab wizard. Step 1 picks how many
 * devices there are, step 2 names each device and sets its command count, and step 3 names each
 * command. Window_Loaded copies Window1's data into two sets: the fields without the 2 suffix hold
 * the edits, and the fields ending in 2 hold the state as of the last committed step, which each
 * Next handler compares against and then overwrites. Commands sit in flat arrays where each device
 * owns a contiguous run of slots starting at the sum of the earlier devices' counts, so most
 * handlers recompute that offset. Only the step 3 OK handler writes back to Window1; every Cancel
 * handler closes with a false DialogResult and leaves it untouched.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelraRex
{
    /// <summary>
    /// Interaction logic for SetDeviceCmdWin.xaml
    /// </summary>
    public partial class SetDeviceCmdWin : Window
    {
        /// <summary>
        /// Tab the wizard is allowed to show; tabControl1_SelectionChanged snaps the control back
        /// to this index, so only the step buttons change tabs.
        /// </summary>
        private int _currTabItemIndex = 0;
        /// <summary>
        /// True once step 1's Set has run since the last Next; btnStep1Next_Click runs Set itself
        /// when this is false, so the combo's choice is always applied.
        /// </summary>
        private bool _tabStep1SetFlag = false;
        /// <summary>
        /// Same role for step 2's Set button and btnStep2Next_Click.
        /// </summary>
        private bool _tabStep2SetFlag = false;

        /// <summary>
        /// Owner whose arrays and counts are read on load and written on OK; only the second
        /// constructor sets it, and Window_Loaded dereferences it.
        /// </summary>
        private Window1 _win1;

        /// <summary>
        /// Working set edited by the steps; device arrays are indexed by device and sized to
        /// CONST_LDEVICE_QTY_MAX.
        /// </summary>
        private string[] _longDeviceNamesTemp;
        private int _lDeviceQtyTemp = 0;

        /// <summary>
        /// Command count per device; the running sum of earlier entries gives each device's first
        /// slot in the flat command arrays.
        /// </summary>
        private int[] _longDeviceCmdQtyTemp;
        /// <summary>
        /// Total command slots in use, which btnStep2SetLongDevice_Click recomputes as the sum of
        /// all device counts.
        /// </summary>
        private int _lCmdQtyTemp = 0;

        /// <summary>
        /// Flat command arrays indexed by global command slot and sized to CONST_LCMD_QTY_MAX.
        /// </summary>
        private string[] _longCmdNamesTemp;
        private ArrayList _cmdLearnArrTemp;
        private int[] _cmdPartsArrTemp;

        /// <summary>
        /// Snapshot as of the last committed step; the Next handlers compare the working set
        /// against it, move command data out of it, then copy the working set over it.
        /// </summary>
        private string[] _longDeviceNamesTemp2;
        private int _lDeviceQtyTemp2 = 0;

        private int[] _longDeviceCmdQtyTemp2;
        private int _lCmdQtyTemp2 = 0;

        private string[] _longCmdNamesTemp2;
        private ArrayList _cmdLearnArrTemp2;
        private int[] _cmdPartsArrTemp2;

        public SetDeviceCmdWin()
        {
            InitializeComponent();
        }

        public SetDeviceCmdWin(Window1 win1)
        {
            InitializeComponent();
            _win1 = win1;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Arrays are sized to the maxima rather than the current counts, so devices and
            // commands can be added without reallocating.
            _longDeviceNamesTemp = new string[_win1.CONST_LDEVICE_QTY_MAX];
            _longCmdNamesTemp = new string[_win1.CONST_LCMD_QTY_MAX];

            _longDeviceCmdQtyTemp = new int[_win1.CONST_LDEVICE_QTY_MAX];
            // Clone gives each set its own ArrayList; the loop below assigns indexes up to
            // CONST_LCMD_QTY_MAX, which needs cmdLearnArr to hold at least that many elements,
            // since ArrayList throws when assigning past Count.
            _cmdLearnArrTemp = (ArrayList)_win1.cmdLearnArr.Clone();
            _cmdPartsArrTemp = new int[_win1.CONST_LCMD_QTY_MAX];

            _longDeviceNamesTemp2 = new string[_win1.CONST_LDEVICE_QTY_MAX];
            _longCmdNamesTemp2 = new string[_win1.CONST_LCMD_QTY_MAX];

            _longDeviceCmdQtyTemp2 = new int[_win1.CONST_LDEVICE_QTY_MAX];
            _cmdLearnArrTemp2 = (ArrayList)_win1.cmdLearnArr.Clone();
            _cmdPartsArrTemp2 = new int[_win1.CONST_LCMD_QTY_MAX];


            int i;

            _lDeviceQtyTemp2 = _win1.LDeviceQty;
            _lDeviceQtyTemp = _win1.LDeviceQty;
            // Both sets start identical, so the first Next compares against Window1's own data.
            for (i = 0; i < _win1.CONST_LDEVICE_QTY_MAX; i++)
            {
                _longDeviceNamesTemp2[i] = _longDeviceNamesTemp[i] = _win1.LongDeviceNames[i];
                _longDeviceCmdQtyTemp2[i] = _longDeviceCmdQtyTemp[i] = _win1.LongDeviceCmdQty[i];
            }
            for (i = 0; i < _win1.CONST_LCMD_QTY_MAX; i++)
            {
                _longCmdNamesTemp2[i] = _longCmdNamesTemp[i] = _win1.LongCmdNames[i];
                _cmdLearnArrTemp2[i] = _cmdLearnArrTemp[i] = _win1.cmdLearnArr[i];
                _cmdPartsArrTemp2[i] = _cmdPartsArrTemp[i] = _win1.cmdPartsArr[i];
            }
            _lCmdQtyTemp2 = _lCmdQtyTemp = _win1.LCmdQty;

            _currTabItemIndex = 0;
            _tabStep1SetFlag = false;
            cboStep1LongDeviceQty.Items.Clear();
            // Items run from 0 to the maximum inclusive, so an item's index equals the count it
            // shows and SelectedIndex can be set straight from a count.
            for (i = 0; i <= _win1.CONST_LDEVICE_QTY_MAX; i++)
            {
                cboStep1LongDeviceQty.Items.Add(i.ToString());
            }
            cboStep1LongDeviceQty.SelectedIndex = _lDeviceQtyTemp;

            // Bare names are listed here; btnStep1Set_Click later rebuilds this list with number
            // prefixes.
            cboStep2LongDevice.Items.Clear();
            for (i = 0; i < _win1.LDeviceQty; i++)
            {
                cboStep2LongDevice.Items.Add(_longDeviceNamesTemp[i]);
            }
            if (_win1.LDeviceQty > 0)
            {
                cboStep2LongDevice.SelectedIndex = 0;
            }

            cboStep2LongCmdQty.Items.Clear();
            for (i = 0; i <= _win1.CONST_LCMD_QTY_MAX; i++)
            {
                cboStep2LongCmdQty.Items.Add(i.ToString());
            }
            // Shows device 0's count, matching the device preselected above.
            cboStep2LongCmdQty.SelectedIndex = _longDeviceCmdQtyTemp[0];
        }

        #region TabItem-Step1

        private void btnStep1Cancel_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep1
            this.DialogResult = false;
            this.Close();
        }

        private void btnStep1Next_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep1
            if (!_tabStep1SetFlag)
            {
                // Applies the combo's device count when the user skipped Set.
                btnStep1Set_Click(sender, e);
            }
            _tabStep1SetFlag = false;

            int i;
            // When devices were removed, every old device and command slot is first reset to
            // defaults; the else block below restores only the kept devices, so each dropped
            // device ends as "LDevice" with no commands.
            if (_lDeviceQtyTemp < _lDeviceQtyTemp2)
            {
                for (i = 0; i < _lDeviceQtyTemp2; i++)
                {
                    _longDeviceNamesTemp[i] = "LDevice";
                    _longDeviceCmdQtyTemp[i] = 0;
                }
                for (i = 0; i < _lCmdQtyTemp2; i++)
                {
                    _longCmdNamesTemp[i] = "LCommand";
                    _cmdLearnArrTemp[i] = string.Empty;
                    _cmdPartsArrTemp[i] = 0;
                }
            }

            // With zero devices the step 2 and 3 editors are disabled and both sets are reset
            // completely.
            if (cboStep1LongDeviceQty.SelectedIndex == 0)
            {
                btnStep2SetLongDevice.IsEnabled = false;
                btnStep3SetLongCmdItm.IsEnabled = false;
                txtStep2LongDeviceName.IsEnabled = false;
                cboStep2LongCmdQty.IsEnabled = false;
                cboStep3LongDevice.IsEnabled = false;
                cboStep3LongCmdItm.IsEnabled = false;
                txtStep3LongCmdName.IsEnabled = false;

                for (i = 0; i < _lDeviceQtyTemp2; i++)
                {
                    _longDeviceNamesTemp2[i] = _longDeviceNamesTemp[i] = "LDevice";
                    _longDeviceCmdQtyTemp2[i] = _longDeviceCmdQtyTemp[i] = 0;
                }
                for (i = 0; i < _lCmdQtyTemp2; i++)
                {
                    _longCmdNamesTemp2[i] = _longCmdNamesTemp[i] = "LCommand";
                    _cmdLearnArrTemp2[i] = _cmdLearnArrTemp[i] = string.Empty;
                    _cmdPartsArrTemp2[i] = _cmdPartsArrTemp[i] = 0;
                }
                _lDeviceQtyTemp = _lDeviceQtyTemp2 = 0;
                _lCmdQtyTemp = _lCmdQtyTemp2 = 0;
            }
            else
            {
                btnStep2SetLongDevice.IsEnabled = true;
                btnStep3SetLongCmdItm.IsEnabled = true;
                txtStep2LongDeviceName.IsEnabled = true;
                cboStep2LongCmdQty.IsEnabled = true;
                cboStep3LongDevice.IsEnabled = true;
                cboStep3LongCmdItm.IsEnabled = true;
                txtStep3LongCmdName.IsEnabled = true;

                if (_lDeviceQtyTemp < _lDeviceQtyTemp2)
                {
                    // The kept devices are the first ones and their commands occupy the lowest
                    // slots, so summing their counts and copying that many slots restores exactly
                    // their commands. Example: counts 3, 2, 4 cut to two devices gives
                    // _lCmdQtyTemp = 5 and slots 0-4 back from the snapshot.
                    _lCmdQtyTemp = 0;
                    for (i = 0; i < _lDeviceQtyTemp; i++)
                    {
                        _lCmdQtyTemp += _longDeviceCmdQtyTemp[i] = _longDeviceCmdQtyTemp2[i];
                        _longDeviceNamesTemp[i] = _longDeviceNamesTemp2[i];
                    }
                    for (i = 0; i < _lCmdQtyTemp; i++)
                    {
                        _longCmdNamesTemp[i] = _longCmdNamesTemp2[i];
                        _cmdLearnArrTemp[i] = _cmdLearnArrTemp2[i];
                        _cmdPartsArrTemp[i] = _cmdPartsArrTemp2[i];
                    }
                }
                // Commits this step. The command counts stay as step 2 last committed them, so a
                // count changed in step 2 still differs there and its commands are moved.
                _lDeviceQtyTemp2 = _lDeviceQtyTemp;
                _lCmdQtyTemp2 = _lCmdQtyTemp;

                for (i = 0; i < _lDeviceQtyTemp; i++)
                {
                    _longDeviceNamesTemp2[i] = _longDeviceNamesTemp[i];
                }
                for (i = 0; i < _lCmdQtyTemp; i++)
                {
                    _longCmdNamesTemp2[i] = _longCmdNamesTemp[i];
                    _cmdLearnArrTemp2[i] = _cmdLearnArrTemp[i];
                    _cmdPartsArrTemp2[i] = _cmdPartsArrTemp[i];
                }
            }
            // tabItemStep1
            tabControl1.SelectedIndex = _currTabItemIndex = 1;
        }
        #endregion TabItem-Step1

        #region TabItem-Step2

        private void btnStep2Cancel_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep2
            this.DialogResult = false;
            this.Close();
        }

        private void btnStep2Previous_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep2
            tabControl1.SelectedIndex = _currTabItemIndex = 0;
        }

        private void btnStep2Next_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep2

            int cboStep3LongDeviceIndex = cboStep3LongDevice.SelectedIndex;

            int itemQty = 0;
            int prevNum = 0, newOffset = 0, currPosition = 0, currNum = 0;
            string str = null;

            bool oneChangeFlag = false;
            // One entry per device: 1 if its count grew, 0 if unchanged, -1 if it shrank, judged
            // against the snapshot.
            short[] cmdChangeArr = new short[_win1.CONST_LDEVICE_QTY_MAX];

            if (!_tabStep2SetFlag)
            {
                // Applies the selected device's edits when Set was not pressed.
                btnStep2SetLongDevice_Click(sender, e);
            }
            _tabStep2SetFlag = false;

            // Find the changed command counts
            for (int i = 0; i < _lDeviceQtyTemp; i++)
            {
                if (_longDeviceCmdQtyTemp[i] > _longDeviceCmdQtyTemp2[i])
                {
                    cmdChangeArr[i] = 1;
                    oneChangeFlag = true;
                }
                else if (_longDeviceCmdQtyTemp[i] == _longDeviceCmdQtyTemp2[i])
                {
                    cmdChangeArr[i] = 0;
                }
                else
                {
                    cmdChangeArr[i] = -1;
                    oneChangeFlag = true;
                }
            }

            // Set learn commands data
            if (oneChangeFlag)
            {
                // Every slot is reset first, so slots the move below does not fill, such as the
                // added commands of a grown device, hold "LCommand", an empty learn entry and 0
                // parts.
                for (int i = 0; i < _win1.CONST_LCMD_QTY_MAX; i++)
                {
                    _longCmdNamesTemp[i] = "LCommand";
                    _cmdLearnArrTemp[i] = string.Empty;
                    _cmdPartsArrTemp[i] = 0;
                }

                // Moves each device's commands from its old flat offset (prevNum, summed from the
                // snapshot counts) to its new offset (newOffset, summed from the edited
                // counts). Only the smaller of the old and new counts is copied. With old counts
                // 3, 2 and new counts 1, 2, device 1 keeps slot 0, and device 2 moves from slots
                // 3-4 to slots 1-2.
                for (int i = 0; i < _lDeviceQtyTemp; i++)
                {
                    if (i > 0)
                    {
                        prevNum += _longDeviceCmdQtyTemp2[i - 1];
                        newOffset += _longDeviceCmdQtyTemp[i - 1];
                    }
                    // For a grown device the copy is bounded by its old count, so its added slots
                    // keep the defaults set above.
                    if (cmdChangeArr[i] > 0)
                    {
                        for (int j = 0; j < _longDeviceCmdQtyTemp2[i]; j++)
                        {
                            currPosition = prevNum + j;
                            currNum = newOffset + j;
                            _longCmdNamesTemp[currNum] = _longCmdNamesTemp2[currPosition];
                            _cmdLearnArrTemp[currNum] = _cmdLearnArrTemp2[currPosition];
                            _cmdPartsArrTemp[currNum] = _cmdPartsArrTemp2[currPosition];
                        }
                    }
                    else
                    {
                        for (int j = 0; j < _longDeviceCmdQtyTemp[i]; j++)
                        {
                            currPosition = prevNum + j;
                            currNum = newOffset + j;
                            _longCmdNamesTemp[currNum] = _longCmdNamesTemp2[currPosition];
                            _cmdLearnArrTemp[currNum] = _cmdLearnArrTemp2[currPosition];
                            _cmdPartsArrTemp[currNum] = _cmdPartsArrTemp2[currPosition];
                        }
                    }
                }

            }
            // Update data
            _lCmdQtyTemp2 = _lCmdQtyTemp;

            // Commits step 2: the snapshot takes every device's name and count and the first
            // _lCmdQtyTemp command slots, so the next comparison starts from these values.
            for (int i = 0; i < _win1.CONST_LDEVICE_QTY_MAX; i++)
            {
                _longDeviceNamesTemp2[i] = _longDeviceNamesTemp[i];
                _longDeviceCmdQtyTemp2[i] = _longDeviceCmdQtyTemp[i];
            }
            for (int i = 0; i < _lCmdQtyTemp; i++)
            {
                _longCmdNamesTemp2[i] = _longCmdNamesTemp[i];
                _cmdLearnArrTemp2[i] = _cmdLearnArrTemp[i];
                _cmdPartsArrTemp2[i] = _cmdPartsArrTemp[i];
            }


            // Setting SelectedIndex to the index it already has raises no SelectionChanged, so
            // device 0's command list is rebuilt here to show the moved commands.
            if (cboStep3LongDeviceIndex > -1)
            {
                cboStep3LongDevice.SelectedIndex = 0;
                cboStep3LongCmdItm.Items.Clear();
                // Labels number slots from 1, and device 0's commands start at slot 0; a null name
                // is shown as "LCommand".
                itemQty = _longDeviceCmdQtyTemp[0];
                for (int i = 0; i < itemQty; i++)
                {
                    str = _longCmdNamesTemp[i];
                    if (str == null)
                        cboStep3LongCmdItm.Items.Add((i + 1).ToString() + "_" + "LCommand");
                    else
                        cboStep3LongCmdItm.Items.Add((i + 1).ToString() + "_" + str);
                }
                cboStep3LongCmdItm.SelectedIndex = 0;

                // The step 3 Set button is usable only when device 0 has commands.
                if (itemQty == 0)
                    btnStep3SetLongCmdItm.IsEnabled = false;
                else
                    btnStep3SetLongCmdItm.IsEnabled = true;
            }

            // tabItemStep2
            tabControl1.SelectedIndex = _currTabItemIndex = 2;
        }


        #endregion TabItem-Step2

        #region TabItem-Step3

        private void btnStep3Previous_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep3
            int cboStep2LongDeviceIndex = cboStep2LongDevice.SelectedIndex;

            if (cboStep2LongDeviceIndex > -1)
            {
                // Changing the index raises cboStep2LongDevice_SelectionChanged, which reloads
                // that device's name and count into the editors.
                cboStep2LongDevice.SelectedIndex = 0;
            }


            // Copies step 3 renames into the snapshot, because btnStep2Next_Click moves command
            // names out of the snapshot when counts change; without this the renames would revert.
            for (int i = 0; i < _lCmdQtyTemp; i++)
            {
                _longCmdNamesTemp2[i] = _longCmdNamesTemp[i];
            }


            // tabItemStep3
            tabControl1.SelectedIndex = _currTabItemIndex = 1;
        }

        private void btnStep3OK_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep3
            int itemQty = 0;

            // Writes up to the larger of the new and old counts, so entries past a reduced count
            // are overwritten with the working set's values there, which the shrink paths reset to
            // defaults. Example: 5 commands cut to 3 writes slots 0-4, with 3-4 as defaults.
            if (_lDeviceQtyTemp > _win1.LDeviceQty)
                itemQty = _lDeviceQtyTemp;
            else
                itemQty = _win1.LDeviceQty;
            for (int i = 0; i < itemQty; i++)
            {
                _win1.LongDeviceNames[i] = _longDeviceNamesTemp[i];
                _win1.LongDeviceCmdQty[i] = _longDeviceCmdQtyTemp[i];
            }

            if (_lCmdQtyTemp > _win1.LCmdQty)
                itemQty = _lCmdQtyTemp;
            else
                itemQty = _win1.LCmdQty;
            for (int i = 0; i < itemQty; i++)
            {
                _win1.LongCmdNames[i] = _longCmdNamesTemp[i];
                _win1.cmdLearnArr[i] = _cmdLearnArrTemp[i];
                _win1.cmdPartsArr[i] = _cmdPartsArrTemp[i];
            }

            _win1.LDeviceQty = _lDeviceQtyTemp;
            _win1.LCmdQty = _lCmdQtyTemp;

            this.DialogResult = true;

            // Tells Window1 that its learned command data was replaced.
            _win1.IsIrLrnCmdsChanged = true;

            this.Close();
        }

        private void btnStep3Cancel_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep3
            this.DialogResult = false;
            this.Close();
        }
        #endregion TabItem-Step3

        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The step buttons assign _currTabItemIndex before SelectedIndex in their chained
            // assignment, so this handler sees the new index and keeps the move; any other tab
            // change is undone. Selection changes bubbling up from the combo boxes inside the tabs
            // also reach here, and reassigning the current index then changes nothing.
            tabControl1.SelectedIndex = _currTabItemIndex;
        }


        private void btnStep1Set_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep1
            string tmpStr = string.Empty;
            // Disabled while the lists are rebuilt and enabled again at the end.
            btnStep1Set.IsEnabled = false;
            _tabStep1SetFlag = true;

            // The combo's items are plain numbers, so its text parses to the device count.
            _lDeviceQtyTemp = int.Parse(cboStep1LongDeviceQty.Text);

            cboStep2LongDevice.Items.Clear();
            cboStep3LongDevice.Items.Clear();
            // Step 3's command list is emptied too and is refilled when a step 3 device is
            // selected.
            cboStep3LongCmdItm.Items.Clear();
            if (_lDeviceQtyTemp != 0)
            {
                for (int i = 0; i < _lDeviceQtyTemp; i++)
                {
                    tmpStr = (i + 1).ToString() + "_" + _longDeviceNamesTemp[i];
                    cboStep2LongDevice.Items.Add(tmpStr);
                    cboStep3LongDevice.Items.Add(tmpStr);
                }
                // After Clear the index is -1, so selecting 0 raises
                // cboStep2LongDevice_SelectionChanged, which loads device 0 into the step 2
                // editors.
                cboStep2LongDevice.SelectedIndex = 0;
                cboStep3LongDevice.SelectedIndex = 0;
            }
            btnStep1Set.IsEnabled = true;
        }

        private void btnStep2SetLongDevice_Click(object sender, RoutedEventArgs e)
        {
            // tabItemStep2
            int cboStep2LongDeviceIndex = cboStep2LongDevice.SelectedIndex;
            // Free slots equal the maximum minus the counts of every other device. Example: with a
            // maximum of 20 and other devices holding 8 and 7, at most 5 can be chosen.
            int tmpNum = _win1.CONST_LCMD_QTY_MAX;
            int prevNumSum = 0;


            _tabStep2SetFlag = true;

            if (cboStep2LongDeviceIndex > -1)
            {
                for (int i = 0; i < _lDeviceQtyTemp; i++)
                {
                    if (i == cboStep2LongDeviceIndex)
                        continue;
                    prevNumSum += _longDeviceCmdQtyTemp[i];
                }
                tmpNum = _win1.CONST_LCMD_QTY_MAX - prevNumSum;

                // On too large a count only the error is shown; the name and count stay unchanged.
                if (int.Parse(cboStep2LongCmdQty.Text) > tmpNum)
                {
                    MessageBox.Show("The selected commands quantity is more than the remaining ("
                        + tmpNum.ToString() + ")!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The new total is the other devices' sum plus this device's new count.
                    prevNumSum += int.Parse(cboStep2LongCmdQty.Text);
                    _lCmdQtyTemp = prevNumSum;

                    tmpNum = cboStep2LongDeviceIndex + 1;

                    _longDeviceNamesTemp[cboStep2LongDeviceIndex] = txtStep2LongDeviceName.Text;
                    // Both device lists are relabelled with the 1-based device number as prefix.
                    cboStep2LongDevice.Items[cboStep2LongDeviceIndex] = tmpNum.ToString() + "_" + txtStep2LongDeviceName.Text;
                    cboStep3LongDevice.Items[cboStep2LongDeviceIndex] = tmpNum.ToString() + "_" + txtStep2LongDeviceName.Text;
                    _longDeviceCmdQtyTemp[cboStep2LongDeviceIndex] = int.Parse(cboStep2LongCmdQty.Text);

                    cboStep2LongDevice.SelectedIndex = cboStep2LongDeviceIndex;
                    cboStep3LongDevice.SelectedIndex = cboStep2LongDeviceIndex;
                }
            }
        }

        private void cboStep2LongDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox tmpCB = sender as ComboBox;
            // The null check covers selection events raised while InitializeComponent is still
            // building the window, before cboStep2LongCmdQty exists.
            if (cboStep2LongCmdQty != null)
                if (tmpCB.SelectedIndex > -1)
                {
                    txtStep2LongDeviceName.Text = _longDeviceNamesTemp[tmpCB.SelectedIndex];
                    // The count is used directly as the index, since the items run from 0.
                    cboStep2LongCmdQty.SelectedIndex = _longDeviceCmdQtyTemp[tmpCB.SelectedIndex];
                }
        }

        private void btnStep3SetLongCmdItm_Click(object sender, RoutedEventArgs e)
        {
            int cboStep3LongCmdItmIndex = 0;
            int cboStep3LongDeviceIndex = cboStep3LongDevice.SelectedIndex;
            int prevNumSum = 0;
            int cmdNameIndexTemp = 0, cmdNameNumSum = 0;

            if (cboStep3LongDeviceIndex > -1)
            {
                // The sum of earlier devices' counts is this device's first slot. Example: with
                // counts 3 and 2, item 1 of the second device maps to slot 4 and is labelled "5_".
                for (int i = 0; i < cboStep3LongDeviceIndex; i++)
                {
                    prevNumSum += _longDeviceCmdQtyTemp[i];
                }

                if (cboStep3LongCmdItm != null && cboStep3LongCmdItm.SelectedIndex > -1)
                {
                    cboStep3LongCmdItmIndex = cboStep3LongCmdItm.SelectedIndex;

                    cmdNameIndexTemp = cboStep3LongCmdItmIndex + prevNumSum;

                    cmdNameNumSum = cmdNameIndexTemp + 1;

                    _longCmdNamesTemp[cmdNameIndexTemp] = txtStep3LongCmdName.Text;
                    // Labels number commands by global slot plus 1, not by position within the
                    // device.
                    cboStep3LongCmdItm.Items[cboStep3LongCmdItmIndex] = cmdNameNumSum.ToString() + "_" + txtStep3LongCmdName.Text;
                    cboStep3LongCmdItm.SelectedIndex = cboStep3LongCmdItmIndex;
                    cboStep3LongCmdItm.Focus();

                }
            }
        }

        private void cboStep3LongDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox tmpCB = sender as ComboBox;
            // Rebuilds step 3's command list for the chosen device, using the same slot offset as
            // btnStep3SetLongCmdItm_Click.
            int cboStep3LongDeviceIndex = tmpCB.SelectedIndex;

            int prevNumSum = 0;
            int cmdNameIndexTemp = 0, cmdNameNumSum = 0;

            if (cboStep3LongDeviceIndex > -1)
            {
                for (int i = 0; i < cboStep3LongDeviceIndex; i++)
                {
                    prevNumSum += _longDeviceCmdQtyTemp[i];
                }

                if (cboStep3LongCmdItm != null)
                {
                    cboStep3LongCmdItm.Items.Clear();
                    for (int i = 0; i < _longDeviceCmdQtyTemp[cboStep3LongDeviceIndex]; i++)
                    {
                        cmdNameIndexTemp = i + prevNumSum;

                        cmdNameNumSum = cmdNameIndexTemp + 1;

                        cboStep3LongCmdItm.Items.Add(cmdNameNumSum.ToString() + "_" + _longCmdNamesTemp[cmdNameIndexTemp]);
                    }

                    // Selecting the first command raises cboStep3LongCmdItm_SelectionChanged,
                    // which fills the name box.
                    cboStep3LongCmdItm.SelectedIndex = 0;
                }
            }
        }

        private void cboStep3LongCmdItm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox tmpCB = sender as ComboBox;
            int cboStep3LongCmdItmIndex = tmpCB.SelectedIndex;
            int cboStep3LongDeviceIndex = cboStep3LongDevice.SelectedIndex;

            int prevNumSum = 0, currNumTemp = 0;
            if (cboStep3LongDeviceIndex > -1)
            {
                for (int i = 0; i < cboStep3LongDeviceIndex; i++)
                {
                    prevNumSum += _longDeviceCmdQtyTemp[i];
                }
                if (cboStep3LongCmdItmIndex > -1)
                {
                    // Maps the item back to its global slot by adding the earlier devices' counts.
                    currNumTemp = cboStep3LongCmdItmIndex + prevNumSum;

                    // Null check for selection events raised during InitializeComponent, before
                    // the text box exists.
                    if (txtStep3LongCmdName != null)
                    {
                        if (_longCmdNamesTemp[currNumTemp] == null)
                            txtStep3LongCmdName.Text = "LCommand";
                        else
                            txtStep3LongCmdName.Text = _longCmdNamesTemp[currNumTemp];
                    }
                }
            }
        }

        private void txtStep3LongCmdName_KeyDown(object sender, KeyEventArgs e)
        {
            Key currKey = e.Key;
            // Enter applies the typed name, but only when the device has commands listed.
            if (currKey == Key.Return && cboStep3LongCmdItm.Items.Count > 0)
            {
                btnStep3SetLongCmdItm_Click(sender, e);
            }

        }

        private void cboStep3LongCmdItm_DropDownClosed(object sender, EventArgs e)
        {
            // Selecting all the text lets the next typing replace the name.
            txtStep3LongCmdName.Focus();
            txtStep3LongCmdName.SelectAll();
        }

        private void txtStep2LongDeviceName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Once the name reaches 51 characters, every key except Delete, Backspace, the Shift
            // keys and Left/Right is marked handled in the preview phase, so the text box does not
            // act on it and the name stops growing.
            if (txtStep2LongDeviceName.Text.Length >= 51
                && e.Key != Key.Delete
                && e.Key != Key.Back
                && e.Key != Key.LeftShift
                && e.Key != Key.RightShift
                && e.Key != Key.Left
                && e.Key != Key.Right)
                e.Handled = true;
        }

        private void txtStep3LongCmdName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same length limit, applied to command names.
            if (txtStep3LongCmdName.Text.Length >= 51
                && e.Key != Key.Delete
                && e.Key != Key.Back
                && e.Key != Key.LeftShift
                && e.Key != Key.RightShift
                && e.Key != Key.Left
                && e.Key != Key.Right)
                e.Handled = true;
        }






    }
}
