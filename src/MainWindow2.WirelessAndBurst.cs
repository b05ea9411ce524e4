 /*
  * Partial class code for a WPF window that drives the wireless setup, loop settings, range and
  * units, and burst configuration areas of a device tool. Click and selection handlers pass device
  * reads and writes to t810Class and show a wait cursor while each call runs. Wireless status
  * monitoring is stopped before each wireless write and started again only if the green on light
  * shows it was running. The flags wireLessSettingsFocused and monitorWirelessStatusTurnedOff tie
  * the buttons, focus and tab handlers together. Burst writes run only while the wireless mode
  * reads "Idle", and the slot boxes keep an ordering rule between neighbouring slots.
  */
 using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Threading;
using System.IO.Ports;

namespace BrivaNia {
    public partial class MainWindow2 : Window {

        //<summary>
        //Hides the elements of the Range Window tab.
        //</summary>
        public void enableRangeWindow() {
            /* hiding elements of the RangeWindow  Tap that are related to the static or none dinamic variable range.*/

            /* Labels and text boxes  */
            DynamicVariablesHeader.Visibility = Visibility.Hidden;
            // Every element in this method is set to Hidden, and nothing in this file sets any of
            // them back to Visible.
            DynamicVariableAssignmentsHeader.Visibility = Visibility.Hidden;


            // The four code labels and the four code boxes below them are hidden together, so no
            // label is left showing without its box.
            PrimaryVariableCodeLabel.Visibility = Visibility.Hidden;
            SecondaryVariableCodeLabel.Visibility = Visibility.Hidden;
            ThirdVariableVodeLabel.Visibility = Visibility.Hidden;
            FourthVariableCodeLabel.Visibility = Visibility.Hidden;



            DynamicVariablePrimaryVariableCode.Visibility = Visibility.Hidden;
            DynamicVariablesSecondaryVariableCode.Visibility = Visibility.Hidden;
            DynamicVariablesThirdVariableCode.Visibility = Visibility.Hidden;
            DynamicVariablesFourthVariableCode.Visibility = Visibility.Hidden;

            // deviceVarialbeUnitChooseDeviceVariable and deviceVariablesSelectUnit are the same
            // boxes that the Range & Units selection handler further down reads and recolours, so
            // hiding them here also takes those boxes out of the user's reach.
            DeviceVariablesLabelHeader.Visibility = Visibility.Hidden;
            DeviceVariableUnitLabel.Visibility = Visibility.Hidden;
            ChooseDeviceVariableLabel.Visibility = Visibility.Hidden;
            deviceVarialbeUnitChooseDeviceVariable.Visibility = Visibility.Hidden;
            SelectUnitLabel.Visibility = Visibility.Hidden;
            deviceVariablesSelectUnit.Visibility = Visibility.Hidden;
        }

         //<summary>
         //Change elements that are not visable when the loop taqb have been enabled or connecion are lost.
         //</summary>
        public void dissableLoopSettings(){
            //disable header etc
            LoopSettingsHeader1.Visibility = Visibility.Hidden;
            // This method and enableLoopSettings change the same fifteen elements in the same
            // three groups, one hiding and one showing them. An element added to one list has to
            // be added to the other, or it will stay in the wrong state after a toggle.
            TrimDacTextbox.Visibility = Visibility.Hidden;
            loopSettingsHeader3.Visibility = Visibility.Hidden;
            TrimDacMinRange.Visibility = Visibility.Hidden;
            LoopSettingsHeader4.Visibility = Visibility.Hidden;
            LoopSettingsDecimalText.Visibility = Visibility.Hidden;
            
            //loop setup
            LoopButton1.Visibility = Visibility.Hidden;
            LoopButton2.Visibility = Visibility.Hidden;
            LoopButton3.Visibility = Visibility.Hidden;
            LoopInput3.Visibility = Visibility.Hidden;
            LoopSettingsTestLoopButton.Visibility = Visibility.Hidden;
            TrimDacMaxRange.Visibility = Visibility.Hidden;

            //others
            TrimDac.Visibility = Visibility.Hidden;
            LoopSettingsMin.Visibility = Visibility.Hidden;
            LoopSettingsMax.Visibility = Visibility.Hidden;

        }
        //<summary>
        //Change elements that become visable when the loop taqb have been enabled.
        //</summary>
        public void enableLoopSettings() {
            //enable header etc
            LoopSettingsHeader1.Visibility = Visibility.Visible;
            TrimDacTextbox.Visibility = Visibility.Visible;
            loopSettingsHeader3.Visibility = Visibility.Visible;
            TrimDacMinRange.Visibility = Visibility.Visible;
            LoopSettingsHeader4.Visibility = Visibility.Visible;
            LoopSettingsDecimalText.Visibility = Visibility.Visible;

            //loop setup
            LoopButton1.Visibility = Visibility.Visible;
            LoopButton2.Visibility = Visibility.Visible;
            LoopButton3.Visibility = Visibility.Visible;
            LoopInput3.Visibility = Visibility.Visible;
            LoopSettingsTestLoopButton.Visibility = Visibility.Visible;
            TrimDacMaxRange.Visibility = Visibility.Visible;

            //others
            TrimDac.Visibility = Visibility.Visible;
            LoopSettingsMin.Visibility = Visibility.Visible;
            LoopSettingsMax.Visibility = Visibility.Visible;
        }


        //click on Refresh Wireless Settings Button
        private void RefreshWirelessSettingsButton_Click(object sender, RoutedEventArgs e) {
            // The wait cursor is set before the call and put back after it returns. If
            // fillWirelessSetupPage throws, the line that restores the arrow is never reached.
            this.Cursor = Cursors.Wait;
            t810Class.fillWirelessSetupPage();
            this.Cursor = Cursors.Arrow;
        }
        //click on Join Key Wirte \"Wireless Setup\ 
        private void wireLessSettingsJoinKeyWrite_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            // Monitoring is stopped before the write so the write runs without status polling
            // going on. Afterwards it is started again only if it was on before.
            t810Class.stopMinotorStatus();
            t810Class.writeJoinKey();


            // The on light's Fill is the only record of whether monitoring was on. This is a
            // reference comparison, and it matches because the On button and the focus handler
            // both assign the same Brushes.LawnGreen object.
            if (monitorJoinStatusOnLight.Fill == Brushes.LawnGreen) {
                t810Class.monitorStatus();
            }
            this.Cursor = Cursors.Arrow;
        }
        //click on Network ID Wirte \"Wireless Setup\
        private void wireLessSettingsNetworkIDWrite_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            t810Class.stopMinotorStatus();
            t810Class.writeNetworkID();


            // Same stop, write, then conditional restart order as the join key write, this time
            // for the network ID.
            if (monitorJoinStatusOnLight.Fill == Brushes.LawnGreen) {
                t810Class.monitorStatus();
            }
            this.Cursor = Cursors.Arrow;
        }
        //click on Join Mode Wirte \"Wireless Setup\
        private void wirelessSettingsJoinModeWrite_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            t810Class.stopMinotorStatus();
            t810Class.joinModeWrite();


            // Same restart rule as the other wireless writes: monitoring comes back only if the on
            // light is still LawnGreen.
            if (monitorJoinStatusOnLight.Fill == Brushes.LawnGreen) {
                t810Class.monitorStatus();
            }
            this.Cursor = Cursors.Arrow;
        }
        //click on Reset Device Buttion \"Wireless Setup\
        private void wirelessSettingsResetDevice_Click(object sender, RoutedEventArgs e) {
            // Unlike the write handlers, this one never restarts monitoring. Setting
            // wireLessSettingsFocused afterwards stops the GotFocus handler from starting it again
            // on its own, but tab_selected still clears the flag when the user leaves tab index 4.
            t810Class.stopMinotorStatus();
            resetDevice();
            wireLessSettingsFocused = true;


        }
        //click on Continues Monitor Status Update On Button \"Wireless Setup\
        private void wireLessSettingsContinuesMonitorStatusUpdateOn_Click(object sender, RoutedEventArgs e) {
            // Clearing monitorWirelessStatusTurnedOff lets the focus handler start monitoring on
            // its own again later. The two lights are always set as a pair, so exactly one of them
            // shows a colour.
            t810Class.monitorStatus();
            monitorWirelessStatusTurnedOff = false;
            monitorJoinStatusOnLight.Fill = Brushes.LawnGreen;
            monitorJoinStatusOffLight.Fill = Brushes.LightGray;
        }
        //click on Continues Monitor Status Update Off Button \"Wireless Setup\
        private void wireLessSettingsContinuesMonitorStatusUpdateOff_Click(object sender, RoutedEventArgs e) {
            // The flag is set first. From then on the focus handler will not restart monitoring
            // until the On button clears the flag.
            monitorWirelessStatusTurnedOff = true;
            t810Class.stopMinotorStatus();
            monitorJoinStatusOffLight.Fill = Brushes.Red;
            monitorJoinStatusOnLight.Fill = Brushes.LightGray;
        }
        //is raised when the Division \"Wireless Setup\ or \"Range & units\" get focus
        private void LoopSettingsAndWireLessSetup_GotFocus(object sender, RoutedEventArgs e) {
            // Monitoring starts on its own only if it is not already marked as running here and
            // the user has not pressed Off.
            if (!wireLessSettingsFocused && !monitorWirelessStatusTurnedOff) {
                // Only the three T910 card types start monitoring. For any other card,
                // wireLessSettingsFocused stays false, so this check runs again on every focus
                // event.
                if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC) {
                    t810Class.monitorStatus();
                    monitorJoinStatusOnLight.Fill = Brushes.LawnGreen;
                    monitorJoinStatusOffLight.Fill = Brushes.LightGray;
                    // GotFocus is a routed event that bubbles, so this handler can fire for each
                    // child control that gets focus. Setting the flag makes sure monitorStatus is
                    // called only once per visit.
                    wireLessSettingsFocused = true;
                }
            }
        }
        //is raised when the Tap \"Wireless Setup\ or \"Range & units\" get focus
        private void tab_selected(object sender, RoutedEventArgs e) {
            // Tab index 4 is the one tab where monitoring is left running. Example: with
            // monitoring on, moving to tab 2 stops it and resets the lights, but
            // monitorWirelessStatusTurnedOff stays false, so on coming back the focus handler
            // starts it again.
            if (wireLessSettingsFocused && TabControll.SelectedIndex != 4) {
                t810Class.stopMinotorStatus();

                monitorJoinStatusOffLight.Fill = Brushes.Red;
                monitorJoinStatusOnLight.Fill = Brushes.LightGray;

                wireLessSettingsFocused = false;
            }
            // statusPageFocused is only ever cleared here, on any tab other than index 1. It is
            // never set in this file.
            if (TabControll.SelectedIndex != 1) {
                statusPageFocused = false;
            }
        }
        //click on Refresh \"Burst Configuartion\ Tap
        private void BurstConfiguartionRefresh_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            // The burst configuration is read first and the status refresh comes after it, both
            // under the wait cursor.
            t810Class.readBurstConfiguration();
            updateStatus();
            this.Cursor = Cursors.Arrow;
        }
        //change burst Messange in \"Burst Configuartion\ Tap
        private void burstConfigurationBurstMessage_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Every change of the burst message selection reads the burst configuration from the
            // device again. The cursor is left as it is during this read.
            t810Class.readBurstConfiguration();
        }
        //click on Update time and number preambles in \" Burst Configuration\ Tap
        private void burstConfigurationUpdateTime_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            // The join status is read before the gate so the mode text is as fresh as possible.
            // The check below is an exact, case-sensitive match on "Idle", so any other text,
            // including an empty box, blocks the write.
            t810Class.readJoinStatus();

            if (wireLessSettingsWireLessMode.Text != "Idle") {
                burst_configure_message();
                // The cursor is restored on the early return too, because the closing restore
                // below is skipped on this path.
                this.Cursor = Cursors.Arrow;
                return;
            }

            // This write is reached only when the mode text was exactly "Idle".
            t810Class.writeBurstUpdateTime();

            this.Cursor = Cursors.Arrow;
        }
        //click on write in \"Burst Configuration\ Tap for burst command number
        private void burstConfigCommandNumberWrite_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            // Same join status read and "Idle" gate as the update time write.
            t810Class.readJoinStatus();

            if (wireLessSettingsWireLessMode.Text != "Idle") {
                burst_configure_message();
                this.Cursor = Cursors.Arrow;
                return;
            }

            // Reached only in Idle mode, like the other two burst writes.
            t810Class.writeCommandNumber();

            this.Cursor = Cursors.Arrow;
        }
        //click on write for the Device varaibles in \"Burst configuraiton\ Tap
        private void burstDeviceVariableWrite_Click(object sender, RoutedEventArgs e) {
            this.Cursor = Cursors.Wait;
            // The third burst write that uses the same gate and the same note message.
            t810Class.readJoinStatus();
            if (wireLessSettingsWireLessMode.Text != "Idle") {
                burst_configure_message();
                this.Cursor = Cursors.Arrow;
                return;
            }

            // Written only after the Idle check has passed.
            t810Class.writeBurstDeviceVariables();
            this.Cursor = Cursors.Arrow;
        }

        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap 
        private void burstConfigSlotWrite1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // While slotChange is set, the handler does nothing at all: there is no order check,
            // revertingBurstSlot is left as it is, and the border is not recoloured. Each slot
            // handler checks only the slot directly below it, here burstConfigSlotWrite0.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite0.SelectedIndex == -1 || burstConfigSlotWrite0.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                // Example: with maxNumberOfDeviceVariables = 8, slot 0 being unselected (-1) or
                // sitting on index 15 blocks a new choice in slot 1.
                if (!revertingBurstSlot && !readValues) {
                    // While readValues is set, or while revertingBurstSlot is already set, the check is
                    // skipped and the selection is accepted as it stands.
                    revertingBurstSlot = true;
                    // This forces the box back to its last item. If the list is empty, Count - 1
                    // is -1 and the selection is cleared instead. If the box already sits on the
                    // last item, no event fires and revertingBurstSlot stays true, so the next change is
                    // accepted once without the check.
                    burstConfigSlotWrite1.SelectedIndex = burstConfigSlotWrite1.Items.Count - 1;
                    // The assignment above raises this handler again at once. That nested call
                    // sees revertingBurstSlot set, skips the check, clears the flag and colours
                    // the border yellow. Only after that does this outer call show the message and
                    // return.
                    set_all_lower_message();
                    return;
                }
            }
            // An accepted selection always clears revertingBurstSlot and flags the box yellow. The
            // device-variable selector in Range & Units sets its own box back to gray instead.
            revertingBurstSlot = false;
            burstConfigSlotWrite1.BorderBrush = Brushes.Yellow;
        }
        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap
        private void burstConfigSlotWrite2_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Same ordering rule, one step up: slot 2 can only take a choice once slot 1 is set
            // and is not at index maxNumberOfDeviceVariables + 7.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite1.SelectedIndex == -1 || burstConfigSlotWrite1.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                if (!revertingBurstSlot && !readValues) {
                    // The revert moves slot 2 back to its last item. This raises this handler
                    // again, which accepts the change because of the flag.
                    revertingBurstSlot = true;
                    burstConfigSlotWrite2.SelectedIndex = burstConfigSlotWrite2.Items.Count - 1;
                    set_all_lower_message();
                    return;
                }
            }
            revertingBurstSlot = false;
            burstConfigSlotWrite2.BorderBrush = Brushes.Yellow;
        }
        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap
        private void burstConfigSlotWrite3_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Slot 3 is checked against slot 2, in the same way as the handlers above.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite2.SelectedIndex == -1 || burstConfigSlotWrite2.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                if (!revertingBurstSlot && !readValues) {
                    revertingBurstSlot = true;
                    burstConfigSlotWrite3.SelectedIndex = burstConfigSlotWrite3.Items.Count - 1;
                    set_all_lower_message();
                    return;
                }

            }
            revertingBurstSlot = false;
            burstConfigSlotWrite3.BorderBrush = Brushes.Yellow;
        }
        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap
        private void burstConfigSlotWrite4_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Slot 4 is checked against slot 3, with the same -1 or maxNumberOfDeviceVariables + 7
            // test.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite3.SelectedIndex == -1 || burstConfigSlotWrite3.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                if (!revertingBurstSlot && !readValues) {
                    revertingBurstSlot = true;
                    burstConfigSlotWrite4.SelectedIndex = burstConfigSlotWrite4.Items.Count - 1;
                    set_all_lower_message();
                    return;
                }
            }

            revertingBurstSlot = false;
            burstConfigSlotWrite4.BorderBrush = Brushes.Yellow;
        }
        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap
        private void burstConfigSlotWrite5_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Slot 5 is checked against slot 4.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite4.SelectedIndex == -1 || burstConfigSlotWrite4.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                if (!revertingBurstSlot && !readValues) {
                    revertingBurstSlot = true;
                    burstConfigSlotWrite5.SelectedIndex = burstConfigSlotWrite5.Items.Count - 1;
                    set_all_lower_message();
                    return;
                }
            }
            revertingBurstSlot = false;
            burstConfigSlotWrite5.BorderBrush = Brushes.Yellow;
        }
        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap
        private void burstConfigSlotWrite6_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Slot 6 is checked against slot 5.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite5.SelectedIndex == -1 || burstConfigSlotWrite5.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                if (!revertingBurstSlot && !readValues) {
                    revertingBurstSlot = true;
                    burstConfigSlotWrite6.SelectedIndex = burstConfigSlotWrite6.Items.Count - 1;
                    set_all_lower_message();
                    return;
                }
            }
            revertingBurstSlot = false;
            burstConfigSlotWrite6.BorderBrush = Brushes.Yellow;
        }
        //is rasied when the device variable box is selcted in the  \"Burst Configuration\ Tap
        private void burstConfigSlotWrite7_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Slot 7 is the highest slot handled in this file and is checked against slot 6.
            if (slotChange == true) return;
            else if (burstConfigSlotWrite6.SelectedIndex == -1 || burstConfigSlotWrite6.SelectedIndex == maxNumberOfDeviceVariables + 7) {
                if (!revertingBurstSlot && !readValues) {
                    revertingBurstSlot = true;
                    burstConfigSlotWrite7.SelectedIndex = burstConfigSlotWrite7.Items.Count - 1;

                    set_all_lower_message();
                    return;
                }
            }
            revertingBurstSlot = false;
            burstConfigSlotWrite7.BorderBrush = Brushes.Yellow;
        }
        //metdo that show dialog when trying to set a burst value without set all sloves bellow
        private void set_all_lower_message() {
            // MessageBox.Show blocks until the user closes it. It runs from inside the
            // SelectionChanged handler, after the box has already been reverted.
            MessageBox.Show("Error: Before you can set this slot, all lower slot numbers must be set to something other than \"Not used\"!");
        }


        //click on reset device button in \"Transducer Trim\ Tap
        private void transducerControlReset_Click(object sender, RoutedEventArgs e) {
            // transducerReset is set only after resetDevice returns. Unlike the wireless reset
            // button, this handler does not stop status monitoring first.
            resetDevice();

            transducerReset = true;
        }

        //message that shows when trying to setup the burst value
        private void burst_configure_message() {
            // Shared by the three burst write handlers whenever the mode text is not "Idle".
            MessageBox.Show("Note: Cannot configure burst while device is connected to or searching for wireless network. Please set Join Mode to 'OFF - Do not attempt to join' and reset the device before attempting to configure burst.");
        }

        //click on write button \"Range & Units\
        private void DeviceVariableUnitWrite_Click(object sender, RoutedEventArgs e) {

        }
        //change the \"Chooes device variable\" box in the \"range & Unit\ Tap
        private void deviceVarialbeUnitChooseDeviceVariable_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The unit list is refilled before the current unit is read. The border goes back to
            // gray, the opposite of the yellow the burst slot boxes get when a choice is accepted.
            t810Class.fillDeviceVariableUnitList();
            t810Class.readDeviceVariableUnit();
            deviceVariablesSelectUnit.BorderBrush = Brushes.Gray;
        }
        //click on write in  \"Range & Units\ Tap
        private void DeviceVariableUnitWrite_Click_1(object sender, RoutedEventArgs e) {
            // The wait cursor is shown while the unit is written to the device.
            this.Cursor = Cursors.Wait;
            t810Class.writeDeviceVariableUnit();
            this.Cursor = Cursors.Arrow;
        }

        //click on write on \ Burst configuration\ Tap in the burst message control
        private void BurstConfigBurstModeControllWrite_Click(object sender, RoutedEventArgs e) {
            // Unlike the other burst writes, this one has no join status check and no Idle gate.
            this.Cursor = Cursors.Wait;
            t810Class.writeBurstModeControll();
            this.Cursor = Cursors.Arrow;
        }
        //metod that sets the visibility of component elements of the wireless page property
        private void enableWirelessSetupPage() {
            // Shows the wireless page controls. This is the same set that dissAbleWirelessPage
            // hides, except wirelessSetupNetworkIDOld, which is hidden there but never shown here.
            WirelessSetupWirelessSetupLabel.Visibility = Visibility.Visible;
            LoopSettingsJoinModeLabel.Visibility = Visibility.Visible;
            WirelessSetupJoinMode.Visibility = Visibility.Visible;
            wirelessSettingsJoinModeWrite.Visibility = Visibility.Visible;

            LoopSettingsNetWorkIDLabel.Visibility = Visibility.Visible;
            wierelessSetupNetworkID.Visibility = Visibility.Visible;
            wireLessSettingsNetworkIDWrite.Visibility = Visibility.Visible;

            WireLessSetupJoinKeyLabelHeader.Visibility = Visibility.Visible;
            WirelessSetupBytelabel03.Visibility = Visibility.Visible;
            WirelessSetupBytelabel47.Visibility = Visibility.Visible;
            WirelessSetupBytelabel811.Visibility = Visibility.Visible;
            WirelessSetupBytelabel1215.Visibility = Visibility.Visible;
            wireLessSettingsJoinKeyPart0.Visibility = Visibility.Visible;
            wireLessSettingsJoinKeyPart1.Visibility = Visibility.Visible;
            wireLessSettingsJoinKeyPart2.Visibility = Visibility.Visible;
            wireLessSettingsJoinKeyPart3.Visibility = Visibility.Visible;
            WirelessSetupHexLabel1.Visibility = Visibility.Visible;
            WirelessSetupHexLabel2.Visibility = Visibility.Visible;
            WirelessSetupHexLabel3.Visibility = Visibility.Visible;
            WirelessSetupHexLabel4.Visibility = Visibility.Visible;

            // Only the visibility of the monitor lights changes. Their Fill colours are kept, so
            // the LawnGreen check in the write handlers still sees the last monitoring state.
            WirelessSetupMonitorJoinStatusHeaderLabel.Visibility = Visibility.Visible;
            wireLessSettingsContinuesMonitorStatusUpdateOff.Visibility = Visibility.Visible;
            monitorJoinStatusOffLight.Visibility = Visibility.Visible;
            monitorJoinStatusOnLight.Visibility = Visibility.Visible;
            wireLessSettingsContinuesMonitorStatusUpdateOn.Visibility = Visibility.Visible;
            MonitorLabel.Visibility = Visibility.Visible;

            wirelessSettingsWirelessModeLabel.Visibility = Visibility.Visible;
            wirelessSettingsNumberOfAvaiableNeighborsLabel.Visibility = Visibility.Visible;
            wirelessSettingsNumberOfAdvLabel.Visibility = Visibility.Visible;
            wirelessSettingsNumberofJoinLabel.Visibility = Visibility.Visible;
            wirelessSettingsJoinRetryTimerLabel.Visibility = Visibility.Visible;
            wirelessSettingsNetworkSearchTimerLabel.Visibility = Visibility.Visible;
            wireLessSettingsWireLessMode.Visibility = Visibility.Visible;
            wirelessSettingsNumberOfNeghbors.Visibility = Visibility.Visible;
            wirelessSettingsNumberofAdvPackets.Visibility = Visibility.Visible;
            wirelessSettingsNumberofJoinAttempts.Visibility = Visibility.Visible;
            wirelessSettingsJoinRetryTimer.Visibility = Visibility.Visible;
            wirelessSettingsNetworkSearchTimer.Visibility = Visibility.Visible;
            WirelessSetupJoinStatusFlagsHeaderLabel.Visibility = Visibility.Visible;

            wirelessSettingsJoinStatus1.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus2.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus3.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus4.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus5.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus6.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus7.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus8.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus9.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus10.Visibility = Visibility.Visible;
            wirelessSettingsJoinStatus11.Visibility = Visibility.Visible;

            WirelessSetupNetworkPacketsHeardLabel.Visibility = Visibility.Visible;
            WirelessSetupASNAquiredLabel.Visibility = Visibility.Visible;
            WirelessSetupSynchronizedSlotTimeLabel.Visibility = Visibility.Visible;
            WirelessSetupAdvertisementHeardLabel.Visibility = Visibility.Visible;
            WirelessSetupJoinRequestedLabel.Visibility = Visibility.Visible;
            WirelessSetupJoinRetryingLabel.Visibility = Visibility.Visible;
            WirelessSetupJoinFailedLabel.Visibility = Visibility.Visible;
            WirelessSetupAutenticatedLabel.Visibility = Visibility.Visible;
            WirelessSetupNetworkJoinerLabel.Visibility = Visibility.Visible;
            WirelessSetupNegotiatingNetworkLabel.Visibility = Visibility.Visible;
            WirelessSetupNormalOperationCommencingLabel.Visibility = Visibility.Visible;
            wirelessSettingsResetDevice.Visibility = Visibility.Visible;

            RefreshWirelessSettingsButton.Visibility = Visibility.Visible;

            WirelessSetupInfoBox.Visibility = Visibility.Visible;

            wireLessSettingsJoinKeyWrite.Visibility = Visibility.Visible;
            NetworkIDcurrentLabel.Visibility = Visibility.Visible;


        }

        //metod that hides component elemnts on wireless page
        private void dissAbleWirelessPage() {
            // wirelessSetupNetworkIDOld is hidden here, but the show method above never sets it to
            // Visible.
            wirelessSetupNetworkIDOld.Visibility = Visibility.Hidden;
            NetworkIDcurrentLabel.Visibility = Visibility.Hidden;
            wireLessSettingsJoinKeyWrite.Visibility = Visibility.Hidden;
            WirelessSetupWirelessSetupLabel.Visibility = Visibility.Hidden;
            LoopSettingsJoinModeLabel.Visibility = Visibility.Hidden;
            WirelessSetupJoinMode.Visibility = Visibility.Hidden;
            wirelessSettingsJoinModeWrite.Visibility = Visibility.Hidden;

            LoopSettingsNetWorkIDLabel.Visibility = Visibility.Hidden;
            wierelessSetupNetworkID.Visibility = Visibility.Hidden;
            wireLessSettingsNetworkIDWrite.Visibility = Visibility.Hidden;

            WireLessSetupJoinKeyLabelHeader.Visibility = Visibility.Hidden;
            WirelessSetupBytelabel03.Visibility = Visibility.Hidden;
            WirelessSetupBytelabel47.Visibility = Visibility.Hidden;
            WirelessSetupBytelabel811.Visibility = Visibility.Hidden;
            WirelessSetupBytelabel1215.Visibility = Visibility.Hidden;

            wireLessSettingsJoinKeyPart0.Visibility = Visibility.Hidden;
            wireLessSettingsJoinKeyPart1.Visibility = Visibility.Hidden;
            wireLessSettingsJoinKeyPart2.Visibility = Visibility.Hidden;
            wireLessSettingsJoinKeyPart3.Visibility = Visibility.Hidden;
            WirelessSetupHexLabel1.Visibility = Visibility.Hidden;
            WirelessSetupHexLabel2.Visibility = Visibility.Hidden;
            WirelessSetupHexLabel3.Visibility = Visibility.Hidden;
            WirelessSetupHexLabel4.Visibility = Visibility.Hidden;



            // Hiding the lights leaves their Fill and the monitoring state unchanged. Monitoring
            // is stopped only by the handlers above.
            WirelessSetupMonitorJoinStatusHeaderLabel.Visibility = Visibility.Hidden;
            wireLessSettingsContinuesMonitorStatusUpdateOff.Visibility = Visibility.Hidden;
            monitorJoinStatusOffLight.Visibility = Visibility.Hidden;
            monitorJoinStatusOnLight.Visibility = Visibility.Hidden;
            wireLessSettingsContinuesMonitorStatusUpdateOn.Visibility = Visibility.Hidden;
            MonitorLabel.Visibility = Visibility.Hidden;

            wirelessSettingsWirelessModeLabel.Visibility = Visibility.Hidden;
            wirelessSettingsNumberOfAvaiableNeighborsLabel.Visibility = Visibility.Hidden;
            wirelessSettingsNumberOfAdvLabel.Visibility = Visibility.Hidden;
            wirelessSettingsNumberofJoinLabel.Visibility = Visibility.Hidden;
            wirelessSettingsJoinRetryTimerLabel.Visibility = Visibility.Hidden;
            wirelessSettingsNetworkSearchTimerLabel.Visibility = Visibility.Hidden;
            wireLessSettingsWireLessMode.Visibility = Visibility.Hidden;
            wirelessSettingsNumberOfNeghbors.Visibility = Visibility.Hidden;
            wirelessSettingsNumberofAdvPackets.Visibility = Visibility.Hidden;
            wirelessSettingsNumberofJoinAttempts.Visibility = Visibility.Hidden;
            wirelessSettingsJoinRetryTimer.Visibility = Visibility.Hidden;
            wirelessSettingsNetworkSearchTimer.Visibility = Visibility.Hidden;
            WirelessSetupJoinStatusFlagsHeaderLabel.Visibility = Visibility.Hidden;

            wirelessSettingsJoinStatus1.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus2.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus3.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus4.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus5.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus6.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus7.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus8.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus9.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus10.Visibility = Visibility.Hidden;
            wirelessSettingsJoinStatus11.Visibility = Visibility.Hidden;

            WirelessSetupNetworkPacketsHeardLabel.Visibility = Visibility.Hidden;
            WirelessSetupASNAquiredLabel.Visibility = Visibility.Hidden;
            WirelessSetupSynchronizedSlotTimeLabel.Visibility = Visibility.Hidden;
            WirelessSetupAdvertisementHeardLabel.Visibility = Visibility.Hidden;
            WirelessSetupJoinRequestedLabel.Visibility = Visibility.Hidden;
            WirelessSetupJoinRetryingLabel.Visibility = Visibility.Hidden;
            WirelessSetupJoinFailedLabel.Visibility = Visibility.Hidden;
            WirelessSetupAutenticatedLabel.Visibility = Visibility.Hidden;
            WirelessSetupNetworkJoinerLabel.Visibility = Visibility.Hidden;
            WirelessSetupNegotiatingNetworkLabel.Visibility = Visibility.Hidden;
            WirelessSetupNormalOperationCommencingLabel.Visibility = Visibility.Hidden;
            // The reset and refresh buttons are hidden together with the status labels, so the
            // page offers no actions while it is hidden.
            wirelessSettingsResetDevice.Visibility = Visibility.Hidden;

            RefreshWirelessSettingsButton.Visibility = Visibility.Hidden;

            WirelessSetupInfoBox.Visibility = Visibility.Hidden;


        }
    }
}
