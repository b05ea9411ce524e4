/*
 * Event handlers and helpers for the main window's device-configuration pages. Apply buttons show
 * a wait cursor, have the T810 or T210 helper objects write the edited settings, read them back
 * and refresh the status display. Change handlers mark an edited control yellow so the user can
 * see unsaved input; some of them do nothing while readValues is set. The long tag is exchanged
 * through Hart_Command_Handler in a fixed order: set the command number, fill the request bytes,
 * send, then read the response bytes. refreshT210Tabs reloads every T210 page, using
 * revision-specific readers.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BrivaNia
{
	/// <summary>
	/// Interaction logic for MainWindow2.xaml
	/// </summary>
	public partial class MainWindow2 : Window
	{

		/// <summary>
		/// Hides the primary-variable range and sensor-limit labels and fields. Nothing here makes
		/// them visible again.
		/// </summary>
		public void enableDynamicDeviceVariabelWindow()
		{
			PrimaryVariabelRangeHeaderLabel.Visibility = Visibility.Hidden;
			RangeUnitLabel.Visibility = Visibility.Hidden;
			RangeUpperRangeValuelabel.Visibility = Visibility.Hidden;
			RangeLowerRangeValueLabel.Visibility = Visibility.Hidden;
			RangeUpperSensorLimitLabel.Visibility = Visibility.Hidden;
			rangeLowerSensorLimitLabel.Visibility = Visibility.Hidden;
			SelectedUnit.Visibility = Visibility.Hidden;
			UpperRangeValueText.Visibility = Visibility.Hidden;
			LowerRangeValueText.Visibility = Visibility.Hidden;
			UpperSensorLimit.Visibility = Visibility.Hidden;
			LowerSensorLimit.Visibility = Visibility.Hidden;
			UpperRangeValueLabel.Visibility = Visibility.Hidden;
			LowerRangeValueLabel.Visibility = Visibility.Hidden;
			UpperSensorLimitLabel.Visibility = Visibility.Hidden;
			LowerSensorLimitLabel.Visibility = Visibility.Hidden;
		}
		private void burstConfigurationBurstTriggerWrite_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t810Class.writeBurstTrigger();
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Each change of trigger classification makes the T810 helper refill the trigger unit
		/// list.
		/// </summary>
		private void burstConfigurationBurstTriggerClassification_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
				t810Class.fillBurstTriggerUnit();	
		}

		/// <summary>
		/// Adds the type of each entry in listOfUnits.unitList, in list order. The combo box is not
		/// cleared first, so each extra call appends the whole list again.
		/// </summary>
		public void fillBurstClassList()
		{
			int count = listOfUnits.unitList.Count;
			
			for (int i = 0; i < count; i++)
			{
					burstConfigurationBurstTriggerClassification.Items.Add(listOfUnits.unitList[i].type);
			}
		}

		/// <summary>
		/// Index 0 turns the trigger off in the display. The classification and unit fields are
		/// hidden, the unit list is cut to a single "Not Used" entry and the level is set to "NaN".
		/// Any other index shows the three fields, unless currentTriggerCommand is 48, in which
		/// case their visibility is left as it was.
		/// </summary>
		private void burstConfigBurstTrigger_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (burstConfigBurstTrigger.SelectedIndex == 0)
			{
				burstConfigurationBurstTriggerClassification.SelectedIndex = 0;
				burstConfigurationBurstTriggerClassification.Visibility = Visibility.Hidden;
				burstConfigurationBurstTriggerUnit.Items.Clear();
				burstConfigurationBurstTriggerUnit.Items.Add("Not Used");
				burstConfigurationBurstTriggerUnit.Visibility = Visibility.Hidden;
				burstConfigurationBurstTriggerUnit.SelectedIndex = 0;
				burstConfiguratoinTriggerLevel.Text = "NaN";
				burstConfiguratoinTriggerLevel.Visibility = Visibility.Hidden;
			}
			else
			{
				if (t810Class.currentTriggerCommand != 48)
				{
					burstConfigurationBurstTriggerClassification.Visibility = Visibility.Visible;
					burstConfigurationBurstTriggerUnit.Visibility = Visibility.Visible;
					burstConfiguratoinTriggerLevel.Visibility = Visibility.Visible;
				}
			}
		}

		private void AboutWindow_click(object sender, RoutedEventArgs e)
		{
			new AboutWindow().Show();
		}

		/// <summary>
		/// Monitor status is stopped before resetDevice runs.
		/// </summary>
		private void Reset_click(object sender, RoutedEventArgs e)
		{
			t810Class.stopMinotorStatus();
			resetDevice();
		}

		private void burstConfigurationBurstMessageTrigger_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{

			t810Class.readBurstConfigurationTirgger();
		}

		/// <summary>
		/// Writes the update period, the variable state and the variable setup, in that order. If
		/// writeModbusDeviceVariableSetup returns true, the handler returns at once and skips the
		/// read-back and the status refresh.
		/// </summary>
		private void ModbusInputVariablesApply_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t810Class.WriteUpdatePeriod();
			t810Class.WriteVariableState();
			if (t810Class.writeModbusDeviceVariableSetup() == true)
			{
				this.Cursor = Cursors.Arrow;
				return;
			}
			t810Class.readModbusDeviceVariableSetup();
			updateStatus();
			this.Cursor = Cursors.Arrow;

		}

		/// <summary>
		/// Writes three status settings and then reads the setup back, so the page shows what the
		/// device now holds.
		/// </summary>
		private void ModbusStatusVariablesApply_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t810Class.WriteModbusStatusVariableSetup();
			t810Class.writeModbusStatusUpdatePeriod();
			t810Class.writeModbusVariableStatus();
			t810Class.ReadStatusVariableSetup();
			updateStatus();
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Reads the join status first, since the result decides whether anything is written.
		/// </summary>
		private void BurstConfigurationApply_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t810Class.readJoinStatus();
			//if already joined Output message to reload page
			if (wireLessSettingsWireLessMode.Text != "Idle")
			{
				burst_configure_message();
				this.Cursor = Cursors.Arrow;
				return;
			}
			// Writes the command number, update time, mode control and device variables in turn,
			// then reads the configuration back.
			t810Class.writeCommandNumber();
			t810Class.writeBurstUpdateTime();
			t810Class.writeBurstModeControll();
			t810Class.writeBurstDeviceVariables();
			t810Class.readBurstConfiguration();
			// The trigger is only read when a burst message is selected; SelectedIndex is -1 when
			// none is.
			if (burstConfigurationBurstMessageTrigger.SelectedIndex > -1) t810Class.readBurstConfigurationTirgger();
			updateStatus();
			this.Cursor = Cursors.Arrow;
		}

		private void BurstTriggerConfigurationApply_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t810Class.writeBurstTrigger();
			updateStatus();
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// While readValues is true, these handlers leave the control unmarked. Values filled in by
		/// code are then not shown as user edits.
		/// </summary>
		private void t810Baudrat_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (readValues == true) return;
			t810Baudrat.BorderBrush = Brushes.Yellow;
		}

		private void t810Parity_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (readValues == true) return;
			t810Parity.BorderBrush = Brushes.Yellow;
		}

		private void t810StopBits_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (readValues == true) return;
			t810StopBits.BorderBrush = Brushes.Yellow;
		}

		private void t810LowHigh_Checked(object sender, RoutedEventArgs e)
		{
			if (readValues == true) return;
			t810LowHigh.BorderBrush = Brushes.Yellow;
		}

		private void t810HighLow_Checked(object sender, RoutedEventArgs e)
		{
			if (readValues == true) return;
			t810HighLow.BorderBrush = Brushes.Yellow;
		}

		private void t810InstrumentAddress_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (readValues == true) return;
			t810InstrumentAddress.Background = Brushes.Yellow;
		}

		private void t810ModbusStartupDelay_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (readValues == true) return;
			t810ModbusStartupDelay.Background = Brushes.Yellow;
		}

		private void t810ModbusResponseTimeout_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (readValues == true) return;
			t810ModbusResponseTimeout.Background = Brushes.Yellow;
		}

		private void t810ModbusPostResponseDelay_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (readValues == true) return;
			t810ModbusPostResponseDelay.Background = Brushes.Yellow;
		}

		private void t810ConfigDeviceVariableClassification_TextChanged(object sender, TextChangedEventArgs e)
		{

		}

		/// <summary>
		/// Unlike the handlers above, these mark the control on any change, including changes made
		/// by code.
		/// </summary>
		private void t810ConfigInternalUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			t810ConfigInternalUnit.BorderBrush = Brushes.Yellow;
		}

		private void t810ConfigValueScaling_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConfigValueScaling.Background = Brushes.Yellow;
		}

		private void t810ConfigValueOffset_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConfigValueOffset.Background = Brushes.Yellow;
		}

		private void t810ConfigDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			t810ConfigDataType.BorderBrush = Brushes.Yellow;
		}

		private void t810ConfigRegisterAddress_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConfigRegisterAddress.Background = Brushes.Yellow;
		}

		private void t810ConfigFunctionCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			t810ConfigFunctionCode.BorderBrush = Brushes.Yellow;
		}

		private void t810ConfigTransducerUpperLimit_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConfigTransducerUpperLimit.Background = Brushes.Yellow;
		}

		private void t810ConfigTransducerLowerlimit_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConfigTransducerLowerlimit.Background = Brushes.Yellow;
		}

		private void t810ConfigTransducerMinimumSpan_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConfigTransducerMinimumSpan.Background = Brushes.Yellow;
		}

		private void t810ConigUpdatePeriod_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810ConigUpdatePeriod.Background = Brushes.Yellow;
		}

		private void t810ConfigMudbusVariableState_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			t810ConfigMudbusVariableState.BorderBrush = Brushes.Yellow;
		}

		private void t810StatusVariablesConfigRegisterAddress_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810StatusVariablesConfigRegisterAddress.Background = Brushes.Yellow;
		}

		private void t810StatusVariablesFunctionCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			t810StatusVariablesFunctionCode.BorderBrush = Brushes.Yellow;
		}

		private void t810StatusUpdatePeriodConfig_TextChanged(object sender, TextChangedEventArgs e)
		{
			t810StatusUpdatePeriodConfig.Background = Brushes.Yellow;
		}

		private void t810ModbusVariableStateConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			t810ModbusVariableStateConfig.BorderBrush = Brushes.Yellow;
		}

		private void burstConfigCommandNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			burstConfigCommandNumber.BorderBrush = Brushes.Yellow;
		}

		private void burstConfigUpdateTime_TextChanged(object sender, TextChangedEventArgs e)
		{
			burstConfigUpdateTime.Background = Brushes.Yellow;
		}

		private void burstConfigMaxUpdateTime_TextChanged(object sender, TextChangedEventArgs e)
		{
			burstConfigMaxUpdateTime.Background = Brushes.Yellow;
		}

		private void BurstConfigurationBurstControll_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			BurstConfigurationBurstControll.BorderBrush = Brushes.Yellow;
		}

		private void burstConfigSlotWrite0_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			burstConfigSlotWrite0.BorderBrush = Brushes.Yellow;
		}

		private void BurstTriggerConfiurationRefresh_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t810Class.readBurstConfigurationTirgger();
			updateStatus();
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Nothing happens unless factoryReset returns true. onFactoryReset is set before
		/// resetDevice, so it is already true while that call runs. changeWindow is set afterwards.
		/// </summary>
		private void factoryResetButton_Click(object sender, RoutedEventArgs e)
		{
			if (t810Class.factoryReset() == true)
			{
				onFactoryReset = true;
				resetDevice();
				changeWindow = true;
			}
		}

		/// <summary>
		/// changed the seledcted unit combobox
		/// </summary>
		private void deviceVariablesSelectUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			deviceVariablesSelectUnit.BorderBrush = Brushes.Yellow;
		}

		/// <summary>
		/// reads the long tag out from the device. reads at max 32 bytes  CMD 20 Rev 7
		/// </summary>
		public void readLongTag()
		{
			// Command 20, sent with no request bytes, returns the tag in the first 32 response
			// bytes.
			Hart_Command_Handler.setCommandNumber(20);

			// Only COMMAND_CODE_NOK stops here. Any other value is treated as success.
			if (Hart_Command_Handler.sendCommand(0, "Read Long Tag", true) == MacroType.COMMAND_CODE_NOK) return;

			// Each zero byte becomes a space (0x20), including any zero inside the tag. A reply of
			// "PUMP" followed by 28 zeros becomes "PUMP" followed by 28 spaces.
			byte[] longTag = new byte[32];

			for (uint i = 0; i < 32; i++)
			{
				if (Hart_Command_Handler.getInteger(i, 1) == 0) longTag[i] = 0x20;//if there is no more characters pad the string
				else { longTag[i] = Convert.ToByte(Hart_Command_Handler.getInteger(i, 1)); }

			}
			// Setting Text raises DeviceConfigLongTag_TextChanged, which turns the box yellow. The
			// next line must come after it, so the freshly read tag ends up white.
			DeviceConfigLongTag.Text = Encoding.ASCII.GetString(longTag);
			DeviceConfigLongTag.Background = System.Windows.Media.Brushes.White;
		}

		/// <summary>
		/// writes the long tag to the device
		/// </summary>
		private void writeLongTag()
		{

			// Command 22 takes exactly 32 tag bytes.
			Hart_Command_Handler.setCommandNumber(22);
			byte[] longTag;

			try
			{
				// The text is encoded with Encoding.Default, while readLongTag decodes with ASCII.
				longTag = Encoding.Default.GetBytes(DeviceConfigLongTag.Text);

				// Writes the first 32 encoded bytes and zero-fills the rest. A 5-byte tag fills
				// bytes 0 to 4 and zeros 5 to 31; bytes beyond 32 are not sent.
				for (uint i = 0; i < 32; i++)
				{
					if (i < longTag.Length)
					{
						Hart_Command_Handler.setInteger(i, 1, longTag[i]);
					}
					else
					{
						Hart_Command_Handler.setInteger(i, 1, 0);
					}
				}
			}
			catch
			{
				MessageBox.Show("Invalid input long tag");
				return;
			}


			if (Hart_Command_Handler.sendCommand(32, "Write Long Tag", true) == MacroType.COMMAND_CODE_NOK) return;

			// After a send that did not return COMMAND_CODE_NOK, the tag is read back. That
			// reloads the box with the stored value and resets its color to white.
			readLongTag();

		}

		private void DeviceConfigLongTag_TextChanged(object sender, TextChangedEventArgs e)
		{
			DeviceConfigLongTag.Background = System.Windows.Media.Brushes.Yellow;
		}

		/// <summary>
		/// GotFocus can fire again as focus moves inside the tab. The statusPageFocused flag limits
		/// readStatus to the first time while the flag stays false.
		/// </summary>
		private void StatusTabGotFocus(object sender, RoutedEventArgs e)
		{
			if (statusPageFocused == false)
			{
				statusPageFocused = true;
				readStatus();
			}
			return;
		}

		/// <summary>
		/// Reloads all T210 pages from the device.
		/// </summary>
		public void refreshT210Tabs()
		{
			updateFrontPage();




			// Revision 5 uses the plain readers. Any other revision uses the _H7 variants; the
			// unit fill and sensor-limit reads below follow the same rule.
			if (universalCmdRevision == 5) getUpperAndLower();
			else getUpperAndLower_H7();

			getDeviceConfigInfo();
			getDeviceInfo();
			getModbusConfigInfo();
			getUnitClass();
			t210Class.fillDeviceVariablePage();
			t210Class.fillDeviceVariables();
			t210Class.readCRCOrder();
			t210Class.readModbusSettings();
			t210Class.getRangeConfigurations();
			// The Modbus borders go back to gray after the T210 reads, so these controls show as
			// unedited once loading is done.
			modbusBaudrat.BorderBrush = System.Windows.Media.Brushes.Gray;
			modbusInterface.BorderBrush = System.Windows.Media.Brushes.Gray;
			modbusParity.BorderBrush = System.Windows.Media.Brushes.Gray;
			modbusDataBits.BorderBrush = System.Windows.Media.Brushes.Gray;
			modbusStopBits.BorderBrush = System.Windows.Media.Brushes.Gray;
			CrcLowHigh.BorderBrush = System.Windows.Media.Brushes.Gray;
			CrcHighLow.BorderBrush = System.Windows.Media.Brushes.Gray;

			if (universalCmdRevision == 5) fillInUnitForPVRange();
			else fillInUnitForPVRange_H7(primaryVariableRangeUnit);

			// setAllDeviceVariablePageWhite comes after the unit fill, so any marks from it are
			// reset.
			setAllDeviceVariablePageWhite();
			if (universalCmdRevision == 5) getSensorLimit();
			else getSensorLimit_H7();
			getModbusRegisterAddress();

			// The range-source and register fields are reset to their unedited look after
			// getModbusRegisterAddress has filled them.
			PVRangeSource.BorderBrush = System.Windows.Media.Brushes.Gray;
			PVRegisterOption.BorderBrush = System.Windows.Media.Brushes.Gray;
			ModbusUpperRangeRegister.Background = System.Windows.Media.Brushes.White;
			ModbusLowerRangeRegister.Background = System.Windows.Media.Brushes.White;

			// The status buttons are set to gray after setStatus has run.
			setStatus();
			StatusButton1.BorderBrush = System.Windows.Media.Brushes.Gray;
			StatusButton2.BorderBrush = System.Windows.Media.Brushes.Gray;
		}

		private void loadPreConfigButton_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			// The wait cursor is put back as soon as loadPreConfigThread returns.
			t810Class.loadPreConfigThread();
			this.Cursor = Cursors.Arrow;
		}




		private void SavePreConfiguration_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			string filePath = "";
			
			// The task only sets the wait cursor; it is created here and started after the dialog
			// object exists.
			var UI = new Task(() => { this.Cursor = Cursors.Wait;});
			
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();

            // The cursor belongs to the UI thread, so the task runs there.
            UI.Start(TaskScheduler.FromCurrentSynchronizationContext());

            // If the dialog is cancelled, the cursor is restored and nothing is saved.
            if (dialog.ShowDialog() == true)
            {
                this.Cursor = Cursors.Wait;
                filePath = dialog.FileName;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                return;
            }
			
			// Only the three T210 card types save a preset. For any other card type the chosen
			// path is dropped and just the cursor is restored.
			if (cardType == CardType.T210_CTRL || cardType == CardType.T210 || cardType == CardType.T210_WC)
			{
				this.Cursor = Cursors.Wait;
				t210Class.savePreConfig(filePath);
			}
			this.Cursor = Cursors.Arrow;
		}

		private void SIRefresh_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t210Class.deviceSpecificReadCommand220();
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Sends device-specific command 221, then blocks this thread for 2000 ms before reading
		/// command 220. The page then shows the values read after the write.
		/// </summary>
		private void SIApply_Click(object sender, RoutedEventArgs e)
		{
			this.Cursor = Cursors.Wait;
			t210Class.deviceSpecificWriteCommand221();
			System.Threading.Thread.Sleep(2000);
			t210Class.deviceSpecificReadCommand220();
			this.Cursor = Cursors.Arrow;
		}
    }

	
}
