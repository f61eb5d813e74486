/*
 * Wraps a USB bridge driver object in a hidden Windows form that doubles as a command monitor.
 * Public wrappers for I2C, GPIO, SPI, ADS7870 conversion and EasyScale build a USBCommand or a raw
 * packet. ExecuteUSBCommand or WriteEasyScaleByte sends it to the driver, mirrors values into the
 * dialog's controls and appends a readable line to the history box. Device arrival and removal
 * reach WndProc as WM_DEVICECHANGE messages, and a 1.5 s timer collapses a burst of them into one
 * reinitialization. UpdateVersionLabel then sets the connection state from the reported version
 * string and raises USBConnectionChanged when that state flips. Most driver results land in one
 * shared status field, which Status and StatusText expose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using xUSBProtocol;

namespace evtarix.usb
{
	/// <summary>
	/// Form that owns the single driver instance; outside code reaches the hardware through the
	/// public wrapper methods here rather than through the driver itself.
	/// </summary>
	public class usb_swiss_army_knife : Form 
	{

		#region Declarations and Settings


		#region Command History RichTextBox Parameters

		/// <summary>
		/// Created in the constructor around cmd_mon and enabled at once, so outside code can write
		/// to the same history box the monitor uses.
		/// </summary>
		public RTB_access tb;//The generic RichTextBox access

		#endregion

		#region USB Control Settings

		/// <summary>
		/// Created once in the constructor before USB_ReInitialize runs, because every wrapper and
		/// property setter dereferences it.
		/// </summary>
		xUSBProtocol.xUSBProtocol USB; //The device driver
		/// <summary>
		/// Only a cache of the last value given to bus_speed; it is never read back from the
		/// device.
		/// </summary>
		xUSBProtocol.xUSBProtocol.BusSpeed the_bus_speed;

		/// <summary>
		/// The constructor argument order matters: all three pull-up values and P0_PullUps always
		/// travel together in one setPullUps call.
		/// </summary>
		public enum ResistorValue { openDrain, ohm22k, ohm1k, ohm668 };
		/// <summary>
		/// Defaults sent to the driver each time a bridge is first detected, because
		/// UpdateVersionLabel reassigns PullUps on connect.
		/// </summary>
		ResistorValue[] the_pullups = new ResistorValue[3] { ResistorValue.ohm22k, ResistorValue.ohm22k, ResistorValue.ohm22k };
		byte the_P0_PullUps = 3;

		/// <summary>
		/// One-shot debounce timer: it is started by the first WM_DEVICECHANGE and stopped again in
		/// its own Tick handler.
		/// </summary>
		System.Windows.Forms.Timer USBEventTimer;//Timer to delay driver notification.

		#endregion

		#region Status

		/// <summary>
		/// Assigned from most driver calls into st; WriteEasyScaleByte turns only Success,
		/// State_Timed_Out and Driver_Error into text.
		/// </summary>
		public enum USBStatus
		{
			Success,// Function completed successfully.
			General_Failure,// A general failure, like no connection made from host to target.	

			Invalid_Address,    // Bad address passed to DLL function.

			Invalid_Length, // Attempt to send more data than driver can receive or driver attempted to copy a buffer that passed it's end pointer.

			Invalid_Response,   // The response that came over the USB did not match what was expected.

			Driver_Error,   // An error was set by the driver.  Check driver for error number received.

			Device_Not_Found, // Support device not found.

			Unsupported_Feature,  // This driver does not support the requested feature.

			I2C_Write_Bus_Busy, // The I2C Bus is currently in use.

			I2C_Write_Invalid_Buffer_Size,  // The buffer you passed to the DLL is larger than the buffer that can be handled by either the device or the driver.

			I2C_Write_Read_Acknowledge_Timeout, // The device responded (send an acknowledge) to the 9th clock pulse, occurs during receive setup.  That acknowledge was not even twice the bit period.

			I2C_Write_Read_Turn_Around_Timeout, // The device fails to take control of the bus before the 10th clock pulse.  The host sets this timeout to twice the bus clock period.

			I2C_Write_No_Acknowledge, // The device did not acknowledge the byte just sent, in either receive or transmit.

			I2C_Write_Ack_Timeout,  // The device responded with an acknowledge, but not within this device receiver's setup time.

			I2C_Write_Stop_Timeout, // The device took too long to leave stop mode.  Stop mode is ended when one bit count of time has been spent in the stop state.

			I2C_Write_Restart_Timeout,  // On a repeat start, the target sets the SDA high.  The device tries for one bit period to take control of the bus again.

			I2C_Write_Restart_Not_Asserted, // The device did not respond to a restart.

			I2C_Write_Start_Timeout,    // The device took too long to exit the START state (as during a start or re-start following a restart).

			I2C_Write_Start_Not_Asserted,   // The device did not respond to a start bit.

			I2C_Write_Bit_0_Timeout,    // The device failed to change the state of the SDA during bit 0.

			I2C_Write_Bit_1_Timeout,    // The device failed to change the state of the SDA during bit 1.

			I2C_Write_Bit_2_Timeout,    // The device failed to change the state of the SDA during bit 2.

			I2C_Write_Bit_3_Timeout,    // The device failed to change the state of the SDA during bit 3.

			I2C_Write_Bit_4_Timeout,    // The device failed to change the state of the SDA during bit 4.

			I2C_Write_Bit_5_Timeout,    // The device failed to change the state of the SDA during bit 5.

			I2C_Write_Bit_6_Timeout,    // The device failed to change the state of the SDA during bit 6.

			I2C_Write_Bit_7_Timeout,    // The device failed to change the state of the SDA during bit 7.

			I2C_Read_Bus_Busy, // The I2C Bus is currently in use.

			I2C_Read_Invalid_Buffer_Size,  // The buffer you passed to the DLL is larger than the buffer that can be handled by either the device or the driver.

			I2C_Read_Read_Acknowledge_Timeout, // The device responded (send an acknowledge) to the 9th clock pulse, occurs during receive setup.  That acknowledge was not even twice the bit period.

			I2C_Read_Read_Turn_Around_Timeout, // The device fails to take control of the bus before the 10th clock pulse.  The host sets this timeout to twice the bus clock period.

			I2C_Read_No_Acknowledge, // The device did not acknowledge the byte just sent, in either receive or transmit.

			I2C_Read_Ack_Timeout,  // The device responded with an acknowledge, but not within this device receiver's setup time.

			I2C_Read_Stop_Timeout, // The device took too long to leave stop mode.  Stop mode is ended when one bit count of time has been spent in the stop state.

			I2C_Read_Restart_Timeout,  // On a repeat start, the target sets the SDA high.  The device tries for one bit period to take control of the bus again.

			I2C_Read_Restart_Not_Asserted, // The device did not respond to a restart.

			I2C_Read_Start_Timeout,    // The device took too long to exit the START state (as during a start or re-start following a restart).

			I2C_Read_Start_Not_Asserted,   // The device did not respond to a start bit.

			I2C_Read_Bit_0_Timeout,    // The device failed to change the state of the SDA during bit 0.

			I2C_Read_Bit_1_Timeout,    // The device failed to change the state of the SDA during bit 1.

			I2C_Read_Bit_2_Timeout,    // The device failed to change the state of the SDA during bit 2.

			I2C_Read_Bit_3_Timeout,    // The device failed to change the state of the SDA during bit 3.

			I2C_Read_Bit_4_Timeout,    // The device failed to change the state of the SDA during bit 4.

			I2C_Read_Bit_5_Timeout,    // The device failed to change the state of the SDA during bit 5.

			I2C_Read_Bit_6_Timeout,    // The device failed to change the state of the SDA during bit 6.

			I2C_Read_Bit_7_Timeout,    // The device failed to change the state of the SDA during bit 7.
			State_Timed_Out, //The state on the the SDA and the SCL did not change during the one bit period.

			I2C_Nack_During_Write, //The target device did not acknowledge data while executing a general I2C Access with write operation.

			ADS7870_Conversion_No_Start, // The ADS7870 Conversion did not detect the start bit after the host asserted it.

			ADS7870_Conversion_Stalled  // The ADS7870 Conversion got stuck in a condition where neither the host or ADS7870 started a new bit response.

		};

		/// <summary>
		/// Reset to Success at the start of each ExecuteUSBCommand, so after an offline command it
		/// reads Success even though nothing was sent.
		/// </summary>
		USBStatus st; ///The current status of this driver.
		public USBStatus Status
		{
			get { return st; }
		}

		public string StatusText
		{
			// Produces readable status text, for example I2C_Write_Bus_Busy becomes "I2C Write Bus
			// Busy".
			get { return st.ToString().Replace('_',' '); }
		}

		#endregion

		#region End User Application Management---Dialog Initialization, Connection Status, Etc...

		/// <summary>
		/// Kept so every USB_ReInitialize, including those after a device change, can pass the same
		/// image and version to the driver.
		/// </summary>
		byte[] resource_image; //contains the updated firmware from the resource dll
		string version_text; //contains the updated firmware version number from the resource text file

		/// <summary>
		/// Row 0 holds the red "Low" LEDs and row 1 the green "High" LEDs; column i-2 belongs to
		/// GPIO pin i, so pins 2 to 7 map to columns 0 to 5.
		/// </summary>
		LEDControl.LEDControl[][] LEDArray;
		/// <summary>
		/// Same column order as LEDArray: index 0 is GPIO 2 and index 5 is GPIO 7.
		/// </summary>
		CheckBox[] GPIO_States;

		/// <summary>
		/// True while the debounce timer is running; WndProc checks it so extra device messages do
		/// not restart the 1.5 s wait.
		/// </summary>
		bool _isUSBTimerActivated = false;

		private bool _USBConnected = false;

		public delegate void USBPlugUnplug(usb_swiss_army_knife p);
		/// <summary>
		/// Raised only when the connection state flips, never for repeated reports of the same
		/// state.
		/// </summary>
		public event USBPlugUnplug USBConnectionChanged;

		/// <summary>
		/// May be null; UpdateVersionLabel checks for null before writing the bridge status into
		/// it.
		/// </summary>
		ToolStripLabel status_control;// In order to update the USB bridge status on the host application

		#endregion

		#region Command History Monitoring Statistics

		/// <summary>
		/// Running totals shown at the end of each log line; they are only ever incremented, so
		/// clearing the log leaves them as they are.
		/// </summary>
		int TotalBlockWrites = 0;
		int TotalBlockReads = 0;
		int TotalGeneralAccesses = 0;
		int TotalRegWrites = 0;
		int TotalRegReads = 0;
		int TotalGPIOWrites = 0;
		int TotalGPIOReads = 0;
		int TotalGPIOPullUpAccesses = 0;
		int TotalWM_DEVICECHANGEs = 0;
		int TotalEasyScaleAccesses = 0;

		#endregion

		#region I2C Access Limits

		/// <summary>
		/// Backing fields for the limits; their setters also push each value into the matching
		/// NumericUpDown range.
		/// </summary>
		byte _DeviceAddressMax;
		byte _DeviceAddressMin;
		byte _RegisterAddressMax;
		byte _RegisterAddressMin;

		#endregion

		#region EasyScale Bus Timing Control

		/// <summary>
		/// Used only by the EasyScaleWrite command, which passes them to WriteEasyScaleByte. There
		/// GetEasyScaleTimeCount turns each period into a 12-bit count.
		/// </summary>
		public double EasyScaleBitPeriod = 50e-6;
		public double EasyScaleTimeOutPeriod = 75e-6;
		public double EasyScaleStartStopPeriod = 10e-6;

		#endregion

		#region Dialog Controls

		private System.Windows.Forms.RichTextBox cmd_mon;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.CheckBox GPIO7_Setting;
		private System.Windows.Forms.CheckBox GPIO6_Setting;
		private System.Windows.Forms.CheckBox GPIO5_Setting;
		private System.Windows.Forms.CheckBox GPIO4_Setting;
		private System.Windows.Forms.CheckBox GPIO3_Setting;
		private System.Windows.Forms.CheckBox GPIO2_Setting;
		private LEDControl.LEDControl GPIO7_Off;
		private LEDControl.LEDControl GPIO6_Off;
		private LEDControl.LEDControl GPIO5_Off;
		private LEDControl.LEDControl GPIO4_Off;
		private LEDControl.LEDControl GPIO3_Off;
		private LEDControl.LEDControl GPIO2_Off;
		private LEDControl.LEDControl GPIO7_On;
		private LEDControl.LEDControl GPIO6_On;
		private LEDControl.LEDControl GPIO5_On;
		private LEDControl.LEDControl GPIO4_On;
		private LEDControl.LEDControl GPIO3_On;
		private LEDControl.LEDControl GPIO2_On;
		private System.Windows.Forms.Label DevDataLabel;
		private System.Windows.Forms.NumericUpDown DevData;
		private System.Windows.Forms.Label DevRegisterLabel;
		private System.Windows.Forms.NumericUpDown DevRegister;
		private System.Windows.Forms.Label DevAddressLabel;
		private System.Windows.Forms.NumericUpDown DevAddress;
		private System.Windows.Forms.Button HideButton;
		private System.Windows.Forms.Button ReadButton;
		private System.Windows.Forms.Button WriteButton;
		private System.Windows.Forms.Button CopyButton;
		private System.Windows.Forms.Button ClearButton;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button ReadGPIOButton;

		#endregion

		#endregion

		#region Properties

		public byte P0_PullUps
		{
			get
			{
				return the_P0_PullUps;
			}
			set
			{
				the_P0_PullUps = value;
				// Sends the new P0 value together with the three stored pull-up values, because
				// the driver call always takes all four.
				this.st = USB.setPullUps(the_pullups[0], the_pullups[1], the_pullups[2], the_P0_PullUps);
			}
		}

		public ResistorValue[] PullUps
		{
			get { return the_pullups; }
			set
			{
				//usb.setPullUps only accepts pullup values of 3.
				if (value.Length == 3)
				{
					the_pullups = value;
					this.st = USB.setPullUps(the_pullups[0], the_pullups[1], the_pullups[2], the_P0_PullUps);
				}
			}
		}

		public bool USBConnected
		{
			get { return _USBConnected; }
			// Private setter: only UpdateVersionLabel changes the state, so the state and the
			// USBConnectionChanged event stay in step.
			private set { _USBConnected = value; }
		}

		#region I2C Access Limits

		public byte DeviceAddressMax
		{
			get
			{
				return _DeviceAddressMax;
			}
			set
			{
				// Masks to 7 bits before updating the control, so for example 200 (0xC8) becomes
				// 72 (0x48).
				_DeviceAddressMax = (byte)(value & 127);
				DevAddress.Maximum = _DeviceAddressMax;
			}
		}

		public byte DeviceAddressMin
		{
			get
			{
				return _DeviceAddressMin;
			}
			set
			{
				// Same 7-bit mask as the maximum; both limits bound DevAddress, which every I2C
				// wrapper writes before it sends anything.
				_DeviceAddressMin = (byte)(value & 127);
				DevAddress.Minimum = _DeviceAddressMin;
			}
		}

		public byte RegisterAddressMax
		{
			get
			{
				return _RegisterAddressMax;
			}
			set
			{
				// Register limits are not masked; they bound DevRegister, which ExecuteUSBCommand
				// sets for register and general accesses.
				_RegisterAddressMax = value;
				DevRegister.Maximum = _RegisterAddressMax;
			}
		}

		public byte RegisterAddressMin
		{
			get
			{
				return _RegisterAddressMin;
			}
			set
			{
				_RegisterAddressMin = value;
				DevRegister.Minimum = _RegisterAddressMin;
			}
		}

		#endregion

		public xUSBProtocol.xUSBProtocol.BusSpeed bus_speed
		{
			get { return the_bus_speed; }
			set
			{
				// Stores the speed first and then applies it through the driver; the driver's
				// answer is kept in st.
				the_bus_speed = value;
				this.st = USB.setBusSpeed(the_bus_speed);
			}
		}

		#endregion

		#region USB Device Detection

		/// <summary>
		/// Watches every window message for WM_DEVICECHANGE and passes all messages on to the base
		/// form.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			const Int32 WM_DEVICECHANGE = 0x219;
			try
			{
				// NOTE: Handling device connect/disconnect events!
				//			 It will be useful anytime your code or application must respond  
				//		     to equipment or peripheral devices' presence or removal.
				//
				/*
				 * https://msdn.microsoft.com/en-us/library/aa363480(v=VS.85).aspx
				 */

				if (m.Msg == WM_DEVICECHANGE)
				{
					// Each device message is counted and logged with its raw parameters, even when
					// the timer is already running.
					TotalWM_DEVICECHANGEs++;

					cmd_mon.AppendText("Msg = "
						+ m.Msg + ", Hwnd = "
						+ m.HWnd + ", WParam = "
						+ m.WParam + ", LParam = "
						+ m.LParam + " -- Total WM_DEVICE_CHANGE Events = "
						+ TotalWM_DEVICECHANGEs + "\n");

					// Debounce: the first message starts a 1.5 s timer, and any further messages
					// in that window are only logged. One reinitialization then covers the whole
					// burst.
					if (!_isUSBTimerActivated)
					{
						_isUSBTimerActivated = true;
						USBEventTimer.Interval = 1500;
						USBEventTimer.Start();
					}		
				}

				// Passes every message, including device messages, on to the default handling
				// after the check above.
				base.WndProc(ref m);
			}
			catch (Exception excep)
			{
				// A failure while handling a message is shown in a message box instead of being
				// allowed to leave WndProc.
				MessageBox.Show("Exception was thrown during the WndProc Sub. " + excep.ToString(), "Error"
								, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Called only from the timer tick after the debounce delay.
		/// </summary>
		internal void OnDeviceChange()
		{
			USB_ReInitialize();
		}

		private void USB_ReInitialize()
		{
			// Hands the stored firmware image and version to the driver, then refreshes the
			// connection state from what the driver now reports.
			USB.ReInitialize(this.resource_image, this.version_text);
			UpdateVersionLabel();
		}

		/// <summary>
		/// Clears the flag and stops the timer before reinitializing, so device messages that
		/// arrive during reinitialization start a new debounce cycle.
		/// </summary>
		private void USBEventTimer_Tick(object sender, EventArgs e)
		{
			_isUSBTimerActivated = false;
			USBEventTimer.Stop();
			OnDeviceChange();
		}

		/// <summary>
		/// An empty version string means no bridge is attached. The window title and the optional
		/// status label are updated in both cases, and the event fires only on a state change.
		/// </summary>
		private void UpdateVersionLabel()
		{
			string v = "";
			st = USB.version(ref v);
			if (v == "")
			{//Set up GUI to be non-menu detected.
				if (status_control != null)
					status_control.Text = "No USB Bridge Attached";
				this.Text = "USB Bridge Command Monitor -- No USB Bridge Attached";
				if (USBConnected)
				{
					// The flag changes before the event is raised, so handlers that read
					// USBConnected see the new state.
					USBConnected = false; //notice that the order here could cause a bug
					if (USBConnectionChanged != null)
					{
						USBConnectionChanged(this);
					}
				}
			}
			else
			{//Set up GUI to be menu detected.
				if (status_control != null)
					status_control.Text = "USB Bridge Connected (ver. " + v + ")";
				this.Text = "USB Bridge Command Monitor -- USB Bridge Connected (ver. " + v + ")";
				if (!USBConnected)
				{
					// On connect the flag is set first, then the stored pull-ups are resent
					// through the PullUps setter, and only then are listeners told.
					USBConnected = true; //notice that the order here could cause a bug
					PullUps = the_pullups;
					if (USBConnectionChanged != null)
					{
						USBConnectionChanged(this);
					}
				}
			}
		}

		#endregion

		#region USB Command Wrappers -- For use from other programs.

		/// <summary>
		/// Overload without progress display: it passes a null progress bar by reference to the
		/// full overload.
		/// </summary>
		public xUSBProtocol.xUSBProtocol.EEPROM_Status WriteEEPROM(byte[] Data, int StartAddress)
		{
			ToolStripProgressBar prgsbar = null;
			return WriteEEPROM(Data, StartAddress, ref prgsbar);
		}

		public xUSBProtocol.xUSBProtocol.EEPROM_Status WriteEEPROM(byte[] Data, int StartAddress, ref ToolStripProgressBar prgsbar)
		{
			// Passes false as the third argument to putImageOnEEPROM; the result comes straight
			// from the driver and does not touch st.
			return USB.putImageOnEEPROM(Data, StartAddress, false, ref prgsbar);
		}

		/// <summary>
		/// Overload without progress display: it passes a null progress bar by reference to the
		/// full overload.
		/// </summary>
		public xUSBProtocol.xUSBProtocol.EEPROM_Status ValidateEEPROM(byte[] Data, int StartAddress)
		{
			ToolStripProgressBar prgsbar = null;
			return ValidateEEPROM(Data, StartAddress, ref prgsbar);
		}

		public xUSBProtocol.xUSBProtocol.EEPROM_Status ValidateEEPROM(byte[] Data, int StartAddress, ref ToolStripProgressBar prgsbar)
		{
			return USB.validateImageOnEEPROM(Data, StartAddress, ref prgsbar);
		}

		/// <summary>
		/// Data is passed by reference, so the driver can replace the caller's array with the bytes
		/// it reads.
		/// </summary>
		public xUSBProtocol.xUSBProtocol.EEPROM_Status ReadEEPROM(ref byte[] Data, int StartAddress)
		{
			ToolStripProgressBar prgsbar = null;
			return ReadEEPROM(ref Data, StartAddress, ref prgsbar);
		}

		public xUSBProtocol.xUSBProtocol.EEPROM_Status ReadEEPROM(ref byte[] Data, int StartAddress, ref ToolStripProgressBar prgsbar)
		{
			return USB.ReadEEPROM(ref Data, StartAddress, ref prgsbar);
		}

		/// <summary>
		/// Raw packet pass-through. Unlike ExecuteUSBCommand, it does not log, does not count and
		/// does not update st.
		/// </summary>
		public xUSBProtocol.xUSBProtocol.Status ReadWriteUSB(ref byte[] ReadData, byte[] WriteData)
		{
			return USB.ReadWriteUSB(ref ReadData, WriteData);
		}

		#region Progress Bar control functions

		public void TurnOnProgressBar()
		{
			USB.ShowProgressBar = true;
		}

		public void TurnOffProgressBar()
		{
			USB.ShowProgressBar = false;
		}

		#endregion

		#endregion

		#region Sending USB Command, With Monitoring

		/// <summary>
		/// Carries one request and its results: parm1 to parm3 and data are inputs and, for reads,
		/// are overwritten with what came back.
		/// </summary>
		public class USBCommand
		{
			public USBCommands cmd;
			public int parm1;
			public int parm2;
			public int parm3;
			public byte[] data;

			public USBCommand(USBCommands c)
			{
				cmd = c;
			}

			/// <summary>
			/// Allocates a zero-filled data buffer of exactly len bytes, which each command case
			/// indexes at fixed offsets.
			/// </summary>
			public USBCommand(USBCommands c, int len)
			{
				cmd = c;
				data = new byte[len];
			}
		}

		public enum USBCommands
		{
			WriteReg, ReadReg, WriteGPIO, ReadGPIO, GPIOPullUps, GenericWrite, GenericRead
										, GeneralAccess, EasyScaleWrite, SPIWrite, SPIRead, ADS7870Convert
		};

		/// <summary>
		/// Central dispatcher: it clears st, runs the case for cmd.cmd, and appends one log entry.
		/// The register, GPIO and generic I2C cases skip the driver when no bridge is connected and
		/// prefix the entry with "Pseudo". The SPI, ADS7870 and EasyScale cases call the driver
		/// either way. It returns true only when a GeneralAccess request fails its length checks;
		/// every other path returns false.
		/// </summary>
		public bool ExecuteUSBCommand(ref USBCommand cmd)
		{
			byte data = 0;
			st = USBStatus.Success;

			string display_text;
			if (USBConnected)
				display_text = "";
			else
				display_text = "Pseudo ";

			switch (cmd.cmd)
			{
				case USBCommands.WriteReg://Underscores are placed in the following 
										  //strings so that they can be pasted directly into the
										  //pseudo code editor
					DevRegister.Value = cmd.parm1;
					// The device address is not in cmd; it comes from DevAddress, so callers must
					// set that control first. Setting DevRegister or DevData outside their control
					// ranges throws.
					DevData.Value = cmd.parm2;
					if (USBConnected)
						st = USB.i2cWriteByteToRegister((byte)DevAddress.Value, (byte)cmd.parm1, (byte)cmd.parm2);
					TotalRegWrites++;
					display_text += "Write Register: Addr = " + ((int)DevAddress.Value).ToString("X2");
					display_text += ", Reg = " + cmd.parm1.ToString("X2");
					display_text += ", Data = " + cmd.parm2.ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total Register Writes = " + TotalRegWrites.ToString() + "\n";
					break;

				// When offline, the read value is forced to 0, so callers always get a defined
				// byte.
				case USBCommands.ReadReg:
					DevRegister.Value = cmd.parm1;
					if (USBConnected)
					{
						st = USB.i2cReadByteFromRegister((byte)DevAddress.Value, (byte)cmd.parm1, ref data);
						cmd.parm2 = data;
					}
					else
						cmd.parm2 = 0;
					DevData.Value = cmd.parm2;
					TotalRegReads++;
					display_text += "Read Register: Addr = " + ((int)DevAddress.Value).ToString("X2");
					display_text += ", Reg = " + cmd.parm1.ToString("X2");
					display_text += ", Data = " + cmd.parm2.ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total Register Reads = " + TotalRegReads.ToString() + "\n";
					break;

				case USBCommands.WriteGPIO:
					// The driver mask is inverted: a bit set in parm1 selects a pin, and it
					// becomes a 0 in m. Example: parm1 0x80, parm2 0x80 gives m 0x7F and d 0x80.
					// Only bit 7 is clear in m, so GPIO_States[5] (GPIO 7) becomes checked.
					byte m = (byte)(~cmd.parm1);
					byte d = (byte)(cmd.parm2);
					if (USBConnected)
						st = USB.ReadWritePort0(m, d, ref data);
					// Only pins 2 to 7 have controls, so bits 0 and 1 are sent but never shown.
					for (int i = 2; i < 8; i++)
					{
						if ((m & (1 << i)) == 0)
						{
							if ((d & (1 << i)) == 0)
								GPIO_States[i - 2].Checked = false;
							else
								GPIO_States[i - 2].Checked = true;
						}
					}
					TotalGPIOWrites++;
					display_text += "Write GPIO Pins: mask = " + cmd.parm1.ToString("X2");
					display_text += ", Data = " + cmd.parm2.ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total GPIO Writes = " + TotalGPIOWrites.ToString() + "\n";
					break;

				// Builds a 3-byte raw packet: the fixed first byte, the inverted mask (same
				// convention as WriteGPIO) and the states. READ starts as null and is passed by
				// reference for the driver to fill.
				case USBCommands.GPIOPullUps:
					byte[] READ = null;
					byte[] WRITE = new byte[3];
					WRITE[0] = 0x26;
					WRITE[1] = (byte)(~cmd.parm1);
					WRITE[2] = (byte)cmd.parm2;
					if (USBConnected)
						st = USB.ReadWriteUSB(ref READ, WRITE);
					TotalGPIOPullUpAccesses++;
					display_text += "Setup GPIO Internal Pull Up Resistors: mask = " + cmd.parm1.ToString("X2");
					display_text += ", Data = " + cmd.parm2.ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total GPIO Pull Up Accesses = " + TotalGPIOPullUpAccesses.ToString() + "\n";
					break;

				// Reads with mask 0xFF and data 0, which under the inverted convention selects no
				// pin for writing. parm2 returns only the requested bits.
				case USBCommands.ReadGPIO:
					byte inputs = 0;
					if (USBConnected)
					{
						st = USB.ReadWritePort0(0xff, 0, ref inputs);
						cmd.parm2 = inputs & cmd.parm1;
					}
					else
						cmd.parm2 = 0;
					// Updates only the LEDs for pins selected in parm1. Offline, inputs stays 0,
					// so every selected pin shows its red Low LED. Example: parm1 0x04 with input
					// bit 2 set lights LEDArray[1][0], the GPIO 2 High LED.
					for (int i = 2; i < 8; i++)
					{
						if ((cmd.parm1 & (1 << i)) != 0)
						{
							if ((inputs & (1 << i)) != 0)
							{
								LEDArray[0][i - 2].Mode = LEDControl.LEDControl.ItemModes.LED;
								LEDArray[1][i - 2].Mode = LEDControl.LEDControl.ItemModes.LED_On;
							}
							else
							{
								LEDArray[0][i - 2].Mode = LEDControl.LEDControl.ItemModes.LED_On;
								LEDArray[1][i - 2].Mode = LEDControl.LEDControl.ItemModes.LED;
							}
						}
					}
					TotalGPIOReads++;
					display_text += "Read GPIO Pins: mask = " + cmd.parm1.ToString("X2");
					display_text += ", Data = " + cmd.parm2.ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total GPIO Reads = " + TotalGPIOReads.ToString() + "\n";
					break;

				// Expects data[0] to hold the device address and data[1] a command byte, so the
				// logged length counts only the bytes after those two.
				case USBCommands.GenericWrite:
					if (USBConnected)
						st = USB.genericI2cWrite(cmd.data);
					TotalBlockWrites++;
					display_text += "Write Block: DevAddr = " + cmd.data[0].ToString("X2");
					display_text += ", Command = " + cmd.data[1].ToString("X2");
					display_text += ", Length = " + (cmd.data.Length - 2).ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total Block Writes = " + TotalBlockWrites.ToString() + "\n";
					display_text += "Write Data:";
					// Starts a new log line every ten data bytes; because i starts at 2, the test
					// uses remainder 2.
					for (int i = 2; i < cmd.data.Length; i++)
					{
						if ((i % 10) == 2)
							display_text += "\n";
						display_text += " " + cmd.data[i].ToString("X2");
					}
					display_text += "\n";
					break;

				// parm1 is the address, parm2 the number of bytes to write, parm3 the number to
				// read. The read bytes are logged from data[2] onward, which is where the readers
				// of GenericRead results look.
				case USBCommands.GenericRead:
					if (USBConnected)
						st = USB.genericI2cRead((byte)cmd.parm1, cmd.parm2, cmd.parm3, ref cmd.data);
					TotalBlockReads++;
					display_text += "Read Block: DevAddr = " + cmd.parm1.ToString("X2");
					display_text += ", Length = " + cmd.parm2.ToString("X2");
					display_text += ", Status = " + st.ToString();
					display_text += " -- Total Block Reads = " + TotalBlockReads.ToString() + "\n";
					display_text += "\nRead Data:";
					for (int i = 0; i < cmd.parm3; i++)
					{
						if ((i % 10) == 0)
							display_text += "\n";
						display_text += " " + cmd.data[i + 2].ToString("X2");
					}
					display_text += "\n";
					break;

				// The flag byte data[0] controls the layout: 0x10 means write bytes are present,
				// 0x20 a read is present, 0x01 a separate read address follows, 0x04 the read
				// count is fixed, 0x08 NACK control, and 0x02 an embedded write count. data[1] is
				// the write address and the default read address.
				case USBCommands.GeneralAccess:
					byte write_addr;
					byte write_cnt;
					byte write_imbed;
					byte read_addr;
					byte read_cnt;
					byte count_fixed;
					byte nack_controlled;
					byte offset;

					write_addr = cmd.data[1];
					write_cnt = 0;
					write_imbed = (byte)(cmd.data[0] & 0x02);
					read_addr = cmd.data[1];
					read_cnt = 0;
					count_fixed = (byte)(cmd.data[0] & 0x04);
					nack_controlled = (byte)(cmd.data[0] & 0x08);
					offset = 1;
					if ((cmd.data[0] & 0x10) != 0)
					{
						write_cnt = cmd.data[2];
						// offset points just past the write bytes, at write_cnt + 3. Example: with
						// write_cnt 2 the bytes are data[3] and data[4], so offset becomes 5.
						offset = (byte)(offset + write_cnt + 2);
					}
					// The write bytes start at data[3], so they must fit in Length - 3 bytes; with
					// a 64-byte buffer at most 61 are allowed. Each abort path logs its reason and
					// returns true without touching the driver or the counter.
					if (write_cnt > cmd.data.Length - 3)
					{
						display_text += "Write Length is too long.  Operation aborted.\n";

						cmd_mon.AppendText(display_text);
						return true;
					}
					// Continuing the example: with flags 0x35, read_addr is taken from data[5],
					// offset moves to 6, and read_cnt is data[6]. Without 0x04 the read count is
					// taken as 1.
					if ((cmd.data[0] & 0x20) != 0)
					{
						if ((cmd.data[0] & 0x01) != 0)
						{
							if (offset < 64)
							{
								read_addr = cmd.data[offset++];
							}
							else
							{
								display_text += "Read Device Address is placed too far away in output data.  Operation aborted.\n";

								cmd_mon.AppendText(display_text);
								return true;
							}
						}
						if (count_fixed != 0)
						{
							if (offset < 64)
							{
								read_cnt = cmd.data[offset];
							}
							else
							{
								display_text += "Read Data Count is placed too far away in output data.  Operation aborted.\n";

								cmd_mon.AppendText(display_text);
								return true;
							}
						}
						else
						{
							read_cnt = 1;
						}
					}

					// A read needs its bytes to fit from data[2] within 64 bytes, so at most 62
					// are allowed.
					if (read_cnt > 62)
					{
						display_text += "Requested Read Count is too large.  Operation aborted.\n";

						cmd_mon.AppendText(display_text);
						return true;
					}

					TotalGeneralAccesses++;
					display_text += "\nGeneral Access: -- Total Accesses = " + TotalGeneralAccesses.ToString();

					if (write_cnt != 0)
					{
						DevRegister.Value = write_addr;
						// Addresses are shown shifted right by one; for example a stored 0x90 is
						// logged as 48.
						display_text += "\nWrite Address = " + (write_addr >> 1).ToString("X2");
						display_text += ", Write Count = " + write_cnt.ToString();
						if (write_imbed != 0)
							display_text += ", Imbed Write Count";
						display_text += "\nWritten Data...";
						for (int i = 0; i < write_cnt; i++)
						{
							if ((i % 16) == 0)
								display_text += "\n";
							display_text += " " + cmd.data[i + 3].ToString("X2");
						}
					}

					if (USBConnected)
						st = USB.generalI2CAccess(ref cmd.data);

					if (read_cnt != 0)
					{
						DevRegister.Value = read_addr;
						display_text += "\nRead Address = " + (read_addr >> 1).ToString("X2");
						// After the access, the low six bits of data[0] hold the count the reply
						// reports. The received bytes start at data[2], and the Min bound keeps
						// the loop inside the buffer.
						display_text += ", Read Count = " + (cmd.data[0] & 0x3f).ToString();
						if (count_fixed != 0)
							display_text += ", Fixed Length Read";
						else
							display_text += ", Read Length Determined Dynamically";
						if (nack_controlled != 0)
							display_text += ", Nack Controlled";
						else
							display_text += ", Nack Ignored";
						display_text += "\nReceived data...";

						for (int i = 0; i < Math.Min(cmd.data[0] & 0x3f, cmd.data.Length - 2); i++)
						{
							if ((i % 16) == 0)
								display_text += "\n";
							display_text += " " + cmd.data[i + 2].ToString("X2");
						}
					}
					display_text += "\nStatus = " + st.ToString();
					// For a NACK during a write, the same six-bit field gives the position of the
					// byte that was refused.
					if (st == USBStatus.I2C_Nack_During_Write)
						display_text += " at byte " + (cmd.data[0] & 0x3f).ToString();
					display_text += "\n";
					break;

				case USBCommands.EasyScaleWrite:
					// data[0] to data[5] are the address, register, value, port, acknowledge flag
					// and release flag, in that order. The timing comes from the public EasyScale
					// fields. WriteEasyScaleByte logs on its own, so this case adds only the empty
					// or "Pseudo" prefix.
					WriteEasyScaleByte(cmd.data[0], cmd.data[1], cmd.data[2], cmd.data[3]
							, cmd.data[4] != 0, cmd.data[5] != 0
							, EasyScaleBitPeriod, EasyScaleStartStopPeriod, EasyScaleTimeOutPeriod);
					break;

				case USBCommands.SPIRead:

					display_text += "\nSPI Read -- I/O for CS = " + cmd.data[1].ToString();
					if (cmd.data[2] != 0)
					{
						display_text += "\nRead Command Sent...";
						for (int i = 0; i < cmd.data[2]; i++)
						{
							if ((i % 16) == 0)
								display_text += "\n";
							display_text += " " + cmd.data[i + 4].ToString("X2");
						}
					}
					// Saved before the call, because cmd.data is handed to the driver by reference
					// and its contents can change.
					byte read_count = cmd.data[3];
					st = USB.SPIRead(ref cmd.data);
					display_text += "\nReceived data...";
					// The received bytes are read from data[2]. That overlaps the header, which is
					// why ReadSPI sizes the buffer from the larger of the command and read
					// lengths.
					for (int i = 0; i < read_count; i++)
					{
						if ((i % 16) == 0)
							display_text += "\n";
						display_text += " " + cmd.data[i + 2].ToString("X2");
					}
					display_text += "\nStatus = " + st.ToString() + "\n";
					break;

				case USBCommands.SPIWrite:

					// SPI write layout: data[1] is the chip-select I/O, data[2] the byte count,
					// and the payload starts at data[3]. The payload is logged before it is sent.
					display_text += "\nSPI Write -- I/O for CS = " + cmd.data[1].ToString();
					display_text += "\nData Written...";
					for (int i = 0; i < cmd.data[2]; i++)
					{
						if ((i % 16) == 0)
							display_text += "\n";
						display_text += " " + cmd.data[i + 3].ToString("X2");
					}
					st = USB.SPIWrite(ref cmd.data);
					display_text += "\nStatus = " + st.ToString() + "\n";
					break;

				case USBCommands.ADS7870Convert:

					// The low four bits of data[1] are shown as the channel, and bits 4 to 6 are
					// looked up as the gain. Example: bits 4 to 6 equal to 3 give gain 5.
					display_text += "\nADS7870 Conversion -- Channel = " + (cmd.data[1] & 0x0f).ToString();
					display_text += ", Gain = ";
					switch ((cmd.data[1] >> 4) & 0x07)
					{
						case 0:
							display_text += "1";
							break;
						case 1:
							display_text += "2";
							break;
						case 2:
							display_text += "4";
							break;
						case 3:
							display_text += "5";
							break;
						case 4:
							display_text += "8";
							break;
						case 5:
							display_text += "10";
							break;
						case 6:
							display_text += "16";
							break;
						case 7:
							display_text += "20";
							break;
					}

					st = USB.ADS7870Convert(ref cmd.data);
					// Shows one big-endian 16-bit value taken from data[2] and data[3] of the
					// reply.
					display_text += "\nConversion Result = " + ((cmd.data[2] * 256 + cmd.data[3]).ToString());
					display_text += "\nStatus = " + st.ToString() + "\n";
					break;
			}

			cmd_mon.AppendText(display_text);
			return false;
		}

		#endregion
		
		#region SPI and ADS7870 Commands

		/// <summary>
		/// Buffer layout: data[0] is the fixed first byte, data[1] the chip select limited to 0 to
		/// 7, data[2] the command length and data[3] the read count, with the command from data[4].
		/// Example: a 2-byte command and read_count 3 make a 7-byte buffer. A null read_cmd sends
		/// no command bytes, and the result is copied from data[2].
		/// </summary>
		public byte[] ReadSPI(byte[] read_cmd, byte read_count, byte chip_select)
		{
			byte howmanybytes = 0;
			if (read_cmd != null)
				howmanybytes = (byte)read_cmd.Length;
			USBCommand cmd = new USBCommand(USBCommands.SPIRead, Math.Max(howmanybytes, read_count) + 4);
			cmd.data[0] = 0x04;
			cmd.data[1] = (byte)(chip_select & 0x07);
			cmd.data[2] = howmanybytes;
			cmd.data[3] = read_count;
			for (int i = 0; i < howmanybytes; i++)
				cmd.data[i + 4] = read_cmd[i];
			ExecuteUSBCommand(ref cmd);
			byte[] to_return = new byte[read_count];
			for (int i = 0; i < read_count; i++)
				to_return[i] = cmd.data[i + 2];
			return to_return;
		}

		/// <summary>
		/// An empty array sends nothing and writes no log line. The length is stored in one byte,
		/// so arrays longer than 255 bytes do not fit that field.
		/// </summary>
		public void WriteSPI(byte[] write_data, byte chip_select)
		{
			if (write_data.Length > 0)
			{
				USBCommand cmd = new USBCommand(USBCommands.SPIWrite, write_data.Length + 3);
				cmd.data[0] = 0x03;
				cmd.data[1] = (byte)(chip_select & 0x07);
				cmd.data[2] = (byte)write_data.Length;
				for (int i = 0; i < write_data.Length; i++)
					cmd.data[i + 3] = write_data[i];
				ExecuteUSBCommand(ref cmd);
			}
		}

		/// <summary>
		/// Splits the request into blocks of at most 30 samples, each two bytes, so one reply of 60
		/// bytes from index 3 stays within the 64-byte buffer. Example: cnt 75 runs two blocks of
		/// 30 and then one of 15. Each sample is data[i*2+3] * 256 + data[i*2+4].
		/// </summary>
		public int[] ADS7870Convert(int cnt, int channel, int gain)
		{
			int[] data_returned = new int[cnt];
			USBCommand cmd = new USBCommand(USBCommands.ADS7870Convert, 64);
			int writepointer = 0;

			while (cnt >= 30)
			{
				cmd.data[0] = 0x05;
				// Always sets 0x88 and then ORs in the gain, limited to three bits and shifted
				// into bits 4 to 6, and the channel in the low four bits.
				cmd.data[1] = (byte)(0x88 | ((gain & 0x07) << 4) | (channel & 0x0f));
				cmd.data[2] = 30;

				ExecuteUSBCommand(ref cmd);
				// The loop bound is read back from data[2] after the call, so the number of
				// samples stored per block is whatever the reply leaves there.
				for (int i = 0; i < cmd.data[2]; i++)
					data_returned[writepointer + i] = cmd.data[i * 2 + 3] * 256 + cmd.data[i * 2 + 4];
				cnt -= 30;
				writepointer += 30;
			}
			if (cnt > 0)
			{
				cmd.data[0] = 0x05;
				cmd.data[1] = (byte)(0x88 | ((gain & 0x07) << 4) | (channel & 0x0f));
				cmd.data[2] = (byte)(cnt);

				ExecuteUSBCommand(ref cmd);
				for (int i = 0; i < cmd.data[2]; i++)
					data_returned[writepointer + i] = cmd.data[i * 2 + 3] * 256 + cmd.data[i * 2 + 4];
			}

			return data_returned;
		}

		#endregion

		#region GPIO and I2C Commands

		/// <summary>
		/// bit_mask selects pins and bit_states gives their levels. ExecuteUSBCommand inverts the
		/// mask for the driver and updates the checkboxes.
		/// </summary>
		public void WriteGPIO(byte bit_mask, byte bit_states)
		{
			USBCommand cmd = new USBCommand(USBCommands.WriteGPIO);
			cmd.parm1 = bit_mask;
			cmd.parm2 = bit_states;
			ExecuteUSBCommand(ref cmd);
		}

		public void SetGPIOInternalPullups(byte bit_mask, byte bit_states)
		{
			USBCommand cmd = new USBCommand(USBCommands.GPIOPullUps);
			cmd.parm1 = bit_mask;
			cmd.parm2 = bit_states;
			ExecuteUSBCommand(ref cmd);
		}

		/// <summary>
		/// Returns only the requested bits, and 0 when no bridge is connected. The matching LEDs
		/// are refreshed as a side effect.
		/// </summary>
		public byte ReadGPIO(byte bit_mask)
		{
			USBCommand cmd = new USBCommand(USBCommands.ReadGPIO);
			cmd.parm1 = bit_mask;
			ExecuteUSBCommand(ref cmd);
			return (byte)cmd.parm2;
		}

		public void WriteI2CByte(byte dev_addr, byte reg_addr, byte reg_val)
		{
			// Sets DevAddress first because the WriteReg case reads the address from that control.
			// The value must lie within DeviceAddressMin and DeviceAddressMax, or the control
			// throws.
			DevAddress.Value = dev_addr & 0x7F;
			USBCommand cmd = new USBCommand(USBCommands.WriteReg);
			cmd.parm1 = reg_addr;
			cmd.parm2 = reg_val;
			ExecuteUSBCommand(ref cmd);
		}

		public byte ReadI2CByte(byte dev_addr, byte reg_addr)
		{
			// As with the write, the address goes through the control; the result comes back in
			// cmd.parm2.
			DevAddress.Value = dev_addr & 0x7F;
			USBCommand cmd = new USBCommand(USBCommands.ReadReg);
			cmd.parm1 = reg_addr;
			ExecuteUSBCommand(ref cmd);
			return (byte)cmd.parm2;
		}

		public void GenericWriteI2C(byte dev_addr, byte[] data)
		{
			DevAddress.Value = dev_addr & 0x7F;
			// Puts the device address at data[0] and the caller's bytes after it, so the caller's
			// first byte is logged as the command.
			USBCommand cmd = new USBCommand(USBCommands.GenericWrite, data.Length + 1);
			cmd.data[0] = dev_addr;
			for (int i = 0; i < data.Length; i++)
				cmd.data[i + 1] = data[i];
			ExecuteUSBCommand(ref cmd);
		}

		public byte[] GenericReadI2C(byte dev_addr, byte[] write_data, byte read_cnt)
		{
			DevAddress.Value = dev_addr & 0x7F;
			// Uses a fixed 64-byte buffer: the write bytes go from data[0], and the read bytes are
			// copied back from data[2].
			USBCommand cmd = new USBCommand(USBCommands.GenericRead, 64);
			cmd.parm1 = dev_addr;
			cmd.parm2 = write_data.Length;
			cmd.parm3 = read_cnt;
			for (int i = 0; i < write_data.Length; i++)
				cmd.data[i] = write_data[i];
			ExecuteUSBCommand(ref cmd);
			byte[] to_return = new byte[read_cnt];
			for (int i = 0; i < read_cnt; i++)
				to_return[i] = cmd.data[i + 2];
			return to_return;
		}

		public bool WriteI2C(byte dev_addr, byte command, byte[] data)
		{
			DevAddress.Value = dev_addr & 0x7F;
			// Like GenericWriteI2C, but with an explicit command byte at data[1]. It returns
			// ExecuteUSBCommand's result, which for a GenericWrite is false.
			USBCommand cmd = new USBCommand(USBCommands.GenericWrite, data.Length + 2);
			cmd.data[0] = dev_addr;
			cmd.data[1] = command;
			for (int i = 0; i < data.Length; i++)
				cmd.data[i + 2] = data[i];
			return ExecuteUSBCommand(ref cmd);
		}

		/// <summary>
		/// The command byte is prepended to the write data, so parm2 is data.Length + 1. The copy
		/// loop stops at the buffer end, so read_cnt values above 62 leave the tail of the result
		/// zero.
		/// </summary>
		public byte[] ReadI2C(byte dev_addr, byte command, byte read_cnt, byte[] data)
		{
			DevAddress.Value = dev_addr & 0x7F;
			USBCommand cmd = new USBCommand(USBCommands.GenericRead, 64);
			cmd.parm1 = dev_addr;
			cmd.parm2 = data.Length + 1;
			cmd.parm3 = read_cnt;
			cmd.data[0] = command;
			for (int i = 0; i < data.Length; i++)
				cmd.data[i + 1] = data[i];
			ExecuteUSBCommand(ref cmd);
			byte[] to_return = new byte[read_cnt];
			for (int i = 2; i < Math.Min(cmd.data.Length, read_cnt + 2); i++)
				to_return[i - 2] = cmd.data[i];
			return to_return;
		}

		#endregion

		#region Easy Scale Code...

		/// <summary>
		/// Converts a period into a count: subtract 24.25e-6, divide by 2e-6 and round, with a
		/// floor of 1. Example: 50e-6 * 2/3 gives (33.33 - 24.25) / 2, which is 4.54, rounded to 5.
		/// The default start/stop period of 10e-6 comes out negative and becomes 1.
		/// </summary>
		int GetEasyScaleTimeCount(double time)
		{
			double counts = ((time - 24.25e-6) / (2e-6));
			if (counts < 0.1)
				return 1;
			return (int)(counts + 0.5);
		}

		/// <summary>
		/// Same formula as GetEasyScaleTimeCount. Example: the default 75e-6 gives (75 - 24.25) /
		/// 2, which is 25.375, rounded to 25.
		/// </summary>
		int GetEasyScaleTimeOutCount(double time)
		{
			double counts = ((time - 24.25e-6) / (2e-6));
			if (counts < 0.1)
				return 1;
			return (int)(counts + 0.5);
		}

		/// <summary>
		/// Builds a complete EasyScale port-state program in one 64-byte packet, sends it through
		/// PortStateOperation and logs the outcome. It always counts the access and always calls
		/// the driver, whether or not a bridge is connected.
		/// </summary>
		public void WriteEasyScaleByte(byte dev_addr, byte reg_addr, byte data
			, int bit, bool use_ack, bool release_state
			, double bit_period, double start_stop_time, double time_out_period)
		{
			TotalEasyScaleAccesses++;

			string to_print = "Easy Scale Write -- Device Address = " + dev_addr.ToString("X2");
			// The log masks the register to 2 bits and the data to 5 bits, matching the number of
			// bits actually sent below.
			to_print += ", Register Address = " + (reg_addr & 0x03).ToString();
			to_print += ", Data = " + (data & 0x1f).ToString("X2") + "\n";
			to_print += "   Access on Port " + (bit & 0x07).ToString() + ", ";
			if (!use_ack)
				to_print += "Not ";
			to_print += "Using Acknowledge Handshake, Leaving the Port State ";
			to_print += release_state ? "High.\n" : "Low.\n";

			byte[] command = new byte[64];
			int start = 2;

			// Four timing entries come first. Each has a tag in the high nibble (0xC to 0xF) and a
			// 12-bit count split across two bytes: the top 4 bits sit in the low nibble of the
			// first byte and the low 8 bits fill the second. Counts above 4095 lose their upper
			// bits.
			command[start++] = (byte)(0xc0 | ((GetEasyScaleTimeCount(start_stop_time) >> 8) & 0x0f));
			command[start++] = (byte)(GetEasyScaleTimeCount(start_stop_time) & 0xff);
			// Short and long phases use one third and two thirds of bit_period. With the default
			// 50e-6 the counts are 1 and 5.
			command[start++] = (byte)(0xd0 | ((GetEasyScaleTimeCount(bit_period / 3) >> 8) & 0x0f));
			command[start++] = (byte)(GetEasyScaleTimeCount(bit_period / 3) & 0xff);
			command[start++] = (byte)(0xe0 | ((GetEasyScaleTimeCount(bit_period * 2 / 3) >> 8) & 0x0f));
			command[start++] = (byte)(GetEasyScaleTimeCount(bit_period * 2 / 3) & 0xff);
			command[start++] = (byte)(0xf0 | ((GetEasyScaleTimeOutCount(time_out_period) >> 8) & 0x0f));
			command[start++] = (byte)(GetEasyScaleTimeOutCount(time_out_period) & 0xff);

			// The state entries set bit 7, put the port number (0 to 7) in bits 1 to 3, and put
			// the level in bit 0, as the release entries below show.
			command[start++] = (byte)(0x81 | ((bit & 0x07) << 1)); // Start Bit

			// Address bits go out most significant first, each as a low entry followed by a high
			// entry.
			for (int i = 0; i < 8; i++)
			{
				GenerateEasyScaleBitStates(((dev_addr & (1 << (7 - i))) != 0), 0x10, 0x20, bit, ref command[start], ref command[start + 1]);
				start += 2;
			}
			command[start++] = (byte)(0x80 | ((bit & 0x07) << 1)); // Set Read Access
			command[start++] = (byte)(0x81 | ((bit & 0x07) << 1)); // Acknowledge
			// The bit sent after the read/acknowledge entries takes use_ack as its value.
			GenerateEasyScaleBitStates(use_ack, 0x10, 0x20, bit, ref command[start], ref command[start + 1]);
			start += 2;
			// Only the two low register bits and then the five low data bits are sent, each most
			// significant first.
			for (int i = 0; i < 2; i++)
			{
				GenerateEasyScaleBitStates(((reg_addr & (1 << (1 - i))) != 0), 0x10, 0x20, bit, ref command[start], ref command[start + 1]);
				start += 2;
			}
			for (int i = 0; i < 5; i++)
			{
				GenerateEasyScaleBitStates(((data & (1 << (4 - i))) != 0), 0x10, 0x20, bit, ref command[start], ref command[start + 1]);
				start += 2;
			}
			command[start++] = (byte)(0x80 | ((bit & 0x07) << 1)); // Set Read Access
			// The two acknowledge entries are added only when use_ack is set.
			if (use_ack)
			{
				command[start++] = (byte)(0x81 | ((bit & 0x07) << 1)); // Acknowledge
				command[start++] = (byte)(0x31 | ((bit & 0x07) << 1)); // Look for Acknowledge
			}
			// The last entry leaves the port high when release_state is set and low otherwise.
			if (release_state)
				command[start++] = (byte)(0x81 | ((bit & 0x07) << 1));
			else
				command[start++] = (byte)(0x80 | ((bit & 0x07) << 1));

			command[0] = 0x02;
			// command[1] counts the entries after the two header bytes. Example: with use_ack the
			// index ends at 49, giving 47 entries; without it the count is 45.
			command[1] = (byte)(start - 2);
			st = USB.PortStateOperation(ref command);

			// Any other status leaves no status line in the log.
			switch (st)
			{
				case USBStatus.Success:
					to_print += "     Status = Success\n";
					break;
				case USBStatus.State_Timed_Out:
					to_print += "     Status = No Acknowledge Received\n";
					break;
				case USBStatus.Driver_Error:
					to_print += "     Status = USB Driver Error\n";
					break;
			}

			cmd_mon.AppendText(to_print);
		}

		/// <summary>
		/// Encodes one bit as a low phase followed by a high phase. A 1 is short low then long
		/// high, and a 0 is long low then short high. 0x10 and 0x20 in bits 4 and 5 choose the
		/// short or the long timing.
		/// </summary>
		void GenerateEasyScaleBitStates(bool state, byte short_time
				, byte long_time, int bit, ref byte low_part, ref byte high_part)
		{
			if (state)
			{
				low_part = (byte)(0x80 | short_time | ((bit & 0x07) << 1));
				high_part = (byte)(0x81 | long_time | ((bit & 0x07) << 1));
			}
			else
			{
				low_part = (byte)(0x80 | long_time | ((bit & 0x07) << 1));
				high_part = (byte)(0x81 | short_time | ((bit & 0x07) << 1));
			}
		}

		#endregion

		#region Dialog Life Time

		/// <summary>
		/// The form's build order matters. Controls must exist before tb wraps cmd_mon, and the
		/// timer must exist before any device message arrives. The driver must exist before
		/// USB_ReInitialize, which also sets the first connection state while no one can have
		/// subscribed to USBConnectionChanged yet.
		/// </summary>
		public usb_swiss_army_knife
			(
			 byte[] resource,
			 string version,
			 ToolStripStatusLabel usb_status_bar
			)
		{
			InitializeComponent();

			tb = new RTB_access(this.cmd_mon);
			tb.en = true;

			USBEventTimer = new System.Windows.Forms.Timer();
			USBEventTimer.Tick += new EventHandler(USBEventTimer_Tick);

			resource_image = resource;
			version_text = version;
			status_control = usb_status_bar;
			USB = new xUSBProtocol.xUSBProtocol();
			USB_ReInitialize();

			// Fills the lookup tables that ExecuteUSBCommand indexes by pin number minus 2.
			LEDArray = new LEDControl.LEDControl[2][];
			LEDArray[0] = new LEDControl.LEDControl[6];
			LEDArray[1] = new LEDControl.LEDControl[6];
			LEDArray[0][0] = GPIO2_Off;
			LEDArray[0][1] = GPIO3_Off;
			LEDArray[0][2] = GPIO4_Off;
			LEDArray[0][3] = GPIO5_Off;
			LEDArray[0][4] = GPIO6_Off;
			LEDArray[0][5] = GPIO7_Off;
			LEDArray[1][0] = GPIO2_On;
			LEDArray[1][1] = GPIO3_On;
			LEDArray[1][2] = GPIO4_On;
			LEDArray[1][3] = GPIO5_On;
			LEDArray[1][4] = GPIO6_On;
			LEDArray[1][5] = GPIO7_On;
			GPIO_States = new CheckBox[6];
			GPIO_States[0] = GPIO2_Setting;
			GPIO_States[1] = GPIO3_Setting;
			GPIO_States[2] = GPIO4_Setting;
			GPIO_States[3] = GPIO5_Setting;
			GPIO_States[4] = GPIO6_Setting;
			GPIO_States[5] = GPIO7_Setting;

			GPIO2_Setting.Click += new EventHandler(GPIO2_Setting_Click);
			GPIO3_Setting.Click += new EventHandler(GPIO3_Setting_Click);
			GPIO4_Setting.Click += new EventHandler(GPIO4_Setting_Click);
			GPIO5_Setting.Click += new EventHandler(GPIO5_Setting_Click);
			GPIO6_Setting.Click += new EventHandler(GPIO6_Setting_Click);
			GPIO7_Setting.Click += new EventHandler(GPIO7_Setting_Click);

			ReadGPIOButton.Click += new EventHandler(ReadGPIOButton_Click);
			GPIO2_Off.Click += new EventHandler(GPIO2_Off_Click);
			GPIO3_Off.Click += new EventHandler(GPIO3_Off_Click);
			GPIO4_Off.Click += new EventHandler(GPIO4_Off_Click);
			GPIO5_Off.Click += new EventHandler(GPIO5_Off_Click);
			GPIO6_Off.Click += new EventHandler(GPIO6_Off_Click);
			GPIO7_Off.Click += new EventHandler(GPIO7_Off_Click);
			// Clicking the High LED of a pin calls the same handler as its Low LED; both read that
			// one pin.
			GPIO2_On.Click += new EventHandler(GPIO2_Off_Click);
			GPIO3_On.Click += new EventHandler(GPIO3_Off_Click);
			GPIO4_On.Click += new EventHandler(GPIO4_Off_Click);
			GPIO5_On.Click += new EventHandler(GPIO5_Off_Click);
			GPIO6_On.Click += new EventHandler(GPIO6_Off_Click);
			GPIO7_On.Click += new EventHandler(GPIO7_Off_Click);

			WriteButton.Click += new EventHandler(WriteButton_Click);
			ReadButton.Click += new EventHandler(ReadButton_Click);

			CopyButton.Click += new EventHandler(CopyButton_Click);
			ClearButton.Click += new EventHandler(ClearButton_Click);
			HideButton.Click += new EventHandler(HideButton_Click);

			// Each ToolTip is kept in the control's Tag so the object stays referenced for as long
			// as the control exists.
			GPIO2_Off.Tag = new ToolTip();
			((ToolTip)GPIO2_Off.Tag).SetToolTip(GPIO2_Off, "Click to Update LED Status");

			GPIO3_Off.Tag = new ToolTip();
			((ToolTip)GPIO3_Off.Tag).SetToolTip(GPIO3_Off, "Click to Update LED Status");

			GPIO4_Off.Tag = new ToolTip();
			((ToolTip)GPIO4_Off.Tag).SetToolTip(GPIO4_Off, "Click to Update LED Status");

			GPIO5_Off.Tag = new ToolTip();
			((ToolTip)GPIO5_Off.Tag).SetToolTip(GPIO5_Off, "Click to Update LED Status");

			GPIO6_Off.Tag = new ToolTip();
			((ToolTip)GPIO6_Off.Tag).SetToolTip(GPIO6_Off, "Click to Update LED Status");

			GPIO7_Off.Tag = new ToolTip();
			((ToolTip)GPIO7_Off.Tag).SetToolTip(GPIO7_Off, "Click to Update LED Status");

			GPIO2_On.Tag = new ToolTip();
			((ToolTip)GPIO2_On.Tag).SetToolTip(GPIO2_On, "Click to Update LED Status");

			GPIO3_On.Tag = new ToolTip();
			((ToolTip)GPIO3_On.Tag).SetToolTip(GPIO3_On, "Click to Update LED Status");

			GPIO4_On.Tag = new ToolTip();
			((ToolTip)GPIO4_On.Tag).SetToolTip(GPIO4_On, "Click to Update LED Status");

			GPIO5_On.Tag = new ToolTip();
			((ToolTip)GPIO5_On.Tag).SetToolTip(GPIO5_On, "Click to Update LED Status");

			GPIO6_On.Tag = new ToolTip();
			((ToolTip)GPIO6_On.Tag).SetToolTip(GPIO6_On, "Click to Update LED Status");

			GPIO7_On.Tag = new ToolTip();
			((ToolTip)GPIO7_On.Tag).SetToolTip(GPIO7_On, "Click to Update LED Status");

			// The Low/High wording is chosen once, from the checkbox state at construction, and is
			// not updated when the box is clicked later.
			GPIO2_Setting.Tag = new ToolTip();
			((ToolTip)GPIO2_Setting.Tag).SetToolTip(GPIO2_Setting, (GPIO2_Setting.Checked) ? "Click to Set GPIO 2 Low" : "Click to Set GPIO 2 High");

			GPIO3_Setting.Tag = new ToolTip();
			((ToolTip)GPIO3_Setting.Tag).SetToolTip(GPIO3_Setting, (GPIO3_Setting.Checked) ? "Click to Set GPIO 3 Low" : "Click to Set GPIO 3 High");

			GPIO4_Setting.Tag = new ToolTip();
			((ToolTip)GPIO4_Setting.Tag).SetToolTip(GPIO4_Setting, (GPIO4_Setting.Checked) ? "Click to Set GPIO 4 Low" : "Click to Set GPIO 4 High");

			GPIO5_Setting.Tag = new ToolTip();
			((ToolTip)GPIO5_Setting.Tag).SetToolTip(GPIO5_Setting, (GPIO5_Setting.Checked) ? "Click to Set GPIO 5 Low" : "Click to Set GPIO 5 High");

			GPIO6_Setting.Tag = new ToolTip();
			((ToolTip)GPIO6_Setting.Tag).SetToolTip(GPIO6_Setting, (GPIO6_Setting.Checked) ? "Click to Set GPIO 6 Low" : "Click to Set GPIO 6 High");

			GPIO7_Setting.Tag = new ToolTip();
			((ToolTip)GPIO7_Setting.Tag).SetToolTip(GPIO7_Setting, (GPIO7_Setting.Checked) ? "Click to Set GPIO 7 Low" : "Click to Set GPIO 7 High");

			ReadGPIOButton.Tag = new ToolTip();
			((ToolTip)ReadGPIOButton.Tag).SetToolTip(ReadGPIOButton, "Click to Update Status On All LEDs");

			/* Tool Tips for I2C Communication */
			DevAddress.Tag = new ToolTip();
			((ToolTip)DevAddress.Tag).SetToolTip(DevAddress, "Select the Address of the Device to Access");

			DevAddressLabel.Tag = new ToolTip();
			((ToolTip)DevAddressLabel.Tag).SetToolTip(DevAddressLabel, "Select the Address of the Device to Access");

			DevRegister.Tag = new ToolTip();
			((ToolTip)DevRegister.Tag).SetToolTip(DevRegister, "Select the Register of the Device to Access");

			DevRegisterLabel.Tag = new ToolTip();
			((ToolTip)DevRegisterLabel.Tag).SetToolTip(DevRegisterLabel, "Select the Register of the Device to Access");

			DevData.Tag = new ToolTip();
			((ToolTip)DevData.Tag).SetToolTip(DevData, "Either Sets the Data Value to Write or Displays the Data Read");

			DevDataLabel.Tag = new ToolTip();
			((ToolTip)DevDataLabel.Tag).SetToolTip(DevDataLabel, "Either Sets the Data Value to Write or Displays the Data Read");

			WriteButton.Tag = new ToolTip();
			((ToolTip)WriteButton.Tag).SetToolTip(WriteButton, "Writes to the Device Addressed at the Register Indicated the Data Value");

			ReadButton.Tag = new ToolTip();
			((ToolTip)ReadButton.Tag).SetToolTip(ReadButton, "Sets the Data Value to the Data Read from the Device Addressed at the Register Indicated");

			/* Tool Tips for the command history monitor */
			CopyButton.Tag = new ToolTip();
			((ToolTip)CopyButton.Tag).SetToolTip(CopyButton, "Copies the Entire Command History Text to the System Clipboard");

			ClearButton.Tag = new ToolTip();
			((ToolTip)ClearButton.Tag).SetToolTip(ClearButton, "Clears the Command History, this Command Cannot Be Undone");

			HideButton.Tag = new ToolTip();
			((ToolTip)HideButton.Tag).SetToolTip(HideButton, "Hides the Command Monitor from View");

			cmd_mon.Tag = new ToolTip();
			((ToolTip)cmd_mon.Tag).SetToolTip(cmd_mon, "Displays a History of Commands Sent Across the USB Bridge");

			// Show followed by Hide creates the window handle, so WndProc can receive device
			// messages while the form stays hidden.
			this.Show();
			this.Hide();

			this.Closing += new CancelEventHandler(usb_swiss_army_knife_Closing);
		}

		/// <summary>
		/// Cancels every close and hides instead, so the form, its driver object and the log are
		/// kept until the program ends.
		/// </summary>
		void usb_swiss_army_knife_Closing(object sender, CancelEventArgs e)
		{
			this.Hide();
			e.Cancel = true;
		}

		#endregion

		#region GUI Event Handling of Command Monitoring

		//Monitor Section

		private void HideButton_Click(object sender, EventArgs e)
		{
			// Hides the form the same way the Closing handler does; reopening it is left to
			// outside code.
			this.Visible = false;
		}

		private void ClearButton_Click(object sender, EventArgs e)
		{
			this.cmd_mon.Text = "";
		}

		private void CopyButton_Click(object sender, EventArgs e)
		{
			// After copying, the caret moves to the end of the log so the next AppendText follows
			// on from the existing text.
			cmd_mon.SelectAll();
			Clipboard.SetText(cmd_mon.Text);
			cmd_mon.Select(cmd_mon.Text.Length, 0);
		}

		//Low Level Conrtol Section
		private void ReadButton_Click(object sender, EventArgs e)
		{
			// The read also updates DevData inside ExecuteUSBCommand; this assignment sets it
			// again from the returned byte.
			DevData.Value = ReadI2CByte((byte)DevAddress.Value, (byte)DevRegister.Value);
		}

		private void WriteButton_Click(object sender, EventArgs e)
		{
			WriteI2CByte((byte)DevAddress.Value, (byte)DevRegister.Value, (byte)DevData.Value);
		}

		//GPIO Control Section

		#region GPIO Control---Read Single LED

		private void GPIO7_Off_Click(object sender, EventArgs e)
		{
			// Each pin handler reads a single bit mask, so only that pin's pair of LEDs is
			// refreshed.
			ReadGPIO(0x80);
		}

		private void GPIO6_Off_Click(object sender, EventArgs e)
		{
			ReadGPIO(0x40);
		}

		private void GPIO5_Off_Click(object sender, EventArgs e)
		{
			ReadGPIO(0x20);
		}

		private void GPIO4_Off_Click(object sender, EventArgs e)
		{
			ReadGPIO(0x10);
		}

		private void GPIO3_Off_Click(object sender, EventArgs e)
		{
			ReadGPIO(0x08);
		}

		private void GPIO2_Off_Click(object sender, EventArgs e)
		{
			ReadGPIO(0x04);
		}

		#endregion

		#region GPIO Control---Read All LEDs

		private void ReadGPIOButton_Click(object sender, EventArgs e)
		{
			// 0xFC selects pins 2 to 7, which are all the pins that have LEDs.
			ReadGPIO(0xfc);
		}

		#endregion

		#region GPIO Control---Change LED State

		private void GPIO7_Setting_Click(object sender, EventArgs e)
		{
			// A CheckBox toggles Checked before raising Click, so the handler sends the new state.
			// Example: checking GPIO 7 sends mask 0x80 with data 0x80.
			WriteGPIO(0x80, (byte)((GPIO7_Setting.Checked) ? 0x80 : 0x00));
		}

		private void GPIO6_Setting_Click(object sender, EventArgs e)
		{
			WriteGPIO(0x40, (byte)((GPIO6_Setting.Checked) ? 0x40 : 0x00));
		}

		private void GPIO5_Setting_Click(object sender, EventArgs e)
		{
			WriteGPIO(0x20, (byte)((GPIO5_Setting.Checked) ? 0x20 : 0x00));
		}

		private void GPIO4_Setting_Click(object sender, EventArgs e)
		{
			WriteGPIO(0x10, (byte)((GPIO4_Setting.Checked) ? 0x10 : 0x00));
		}

		private void GPIO3_Setting_Click(object sender, EventArgs e)
		{
			WriteGPIO(0x08, (byte)((GPIO3_Setting.Checked) ? 0x08 : 0x00));
		}

		private void GPIO2_Setting_Click(object sender, EventArgs e)
		{
			WriteGPIO(0x04, (byte)((GPIO2_Setting.Checked) ? 0x04 : 0x00));
		}

		#endregion

		#endregion

		/// <summary>
		/// Creates and lays out the controls. The history box fills the left panel, and the right
		/// panel has a fixed width holding the LEDs, checkboxes and the hexadecimal address,
		/// register and data fields. DevAddress is capped at 127 and the register and data fields
		/// at 255 until the limit properties change them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(usb_swiss_army_knife));
			this.cmd_mon = new System.Windows.Forms.RichTextBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.ReadGPIOButton = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.ClearButton = new System.Windows.Forms.Button();
			this.CopyButton = new System.Windows.Forms.Button();
			this.HideButton = new System.Windows.Forms.Button();
			this.ReadButton = new System.Windows.Forms.Button();
			this.WriteButton = new System.Windows.Forms.Button();
			this.DevDataLabel = new System.Windows.Forms.Label();
			this.DevData = new System.Windows.Forms.NumericUpDown();
			this.DevRegisterLabel = new System.Windows.Forms.Label();
			this.DevRegister = new System.Windows.Forms.NumericUpDown();
			this.DevAddressLabel = new System.Windows.Forms.Label();
			this.DevAddress = new System.Windows.Forms.NumericUpDown();
			this.GPIO7_On = new LEDControl.LEDControl();
			this.GPIO6_On = new LEDControl.LEDControl();
			this.GPIO5_On = new LEDControl.LEDControl();
			this.GPIO4_On = new LEDControl.LEDControl();
			this.GPIO3_On = new LEDControl.LEDControl();
			this.GPIO2_On = new LEDControl.LEDControl();
			this.GPIO7_Off = new LEDControl.LEDControl();
			this.GPIO6_Off = new LEDControl.LEDControl();
			this.GPIO5_Off = new LEDControl.LEDControl();
			this.GPIO4_Off = new LEDControl.LEDControl();
			this.GPIO3_Off = new LEDControl.LEDControl();
			this.GPIO2_Off = new LEDControl.LEDControl();
			this.GPIO7_Setting = new System.Windows.Forms.CheckBox();
			this.GPIO6_Setting = new System.Windows.Forms.CheckBox();
			this.GPIO5_Setting = new System.Windows.Forms.CheckBox();
			this.GPIO4_Setting = new System.Windows.Forms.CheckBox();
			this.GPIO3_Setting = new System.Windows.Forms.CheckBox();
			this.GPIO2_Setting = new System.Windows.Forms.CheckBox();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DevData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DevRegister)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DevAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// cmd_mon
			// 
			this.cmd_mon.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cmd_mon.Location = new System.Drawing.Point(12, 12);
			this.cmd_mon.Name = "cmd_mon";
			this.cmd_mon.ReadOnly = true;
			this.cmd_mon.Size = new System.Drawing.Size(253, 302);
			this.cmd_mon.TabIndex = 0;
			this.cmd_mon.TabStop = false;
			this.cmd_mon.Text = "";
			this.cmd_mon.WordWrap = false;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.cmd_mon);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.ReadGPIOButton);
			this.splitContainer1.Panel2.Controls.Add(this.label5);
			this.splitContainer1.Panel2.Controls.Add(this.label4);
			this.splitContainer1.Panel2.Controls.Add(this.ClearButton);
			this.splitContainer1.Panel2.Controls.Add(this.CopyButton);
			this.splitContainer1.Panel2.Controls.Add(this.HideButton);
			this.splitContainer1.Panel2.Controls.Add(this.ReadButton);
			this.splitContainer1.Panel2.Controls.Add(this.WriteButton);
			this.splitContainer1.Panel2.Controls.Add(this.DevDataLabel);
			this.splitContainer1.Panel2.Controls.Add(this.DevData);
			this.splitContainer1.Panel2.Controls.Add(this.DevRegisterLabel);
			this.splitContainer1.Panel2.Controls.Add(this.DevRegister);
			this.splitContainer1.Panel2.Controls.Add(this.DevAddressLabel);
			this.splitContainer1.Panel2.Controls.Add(this.DevAddress);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO7_On);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO6_On);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO5_On);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO4_On);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO3_On);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO2_On);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO7_Off);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO6_Off);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO5_Off);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO4_Off);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO3_Off);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO2_Off);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO7_Setting);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO6_Setting);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO5_Setting);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO4_Setting);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO3_Setting);
			this.splitContainer1.Panel2.Controls.Add(this.GPIO2_Setting);
			this.splitContainer1.Size = new System.Drawing.Size(392, 326);
			this.splitContainer1.SplitterDistance = 276;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 1;
			// 
			// ReadGPIOButton
			// 
			this.ReadGPIOButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ReadGPIOButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ReadGPIOButton.Location = new System.Drawing.Point(-3, 148);
			this.ReadGPIOButton.Name = "ReadGPIOButton";
			this.ReadGPIOButton.Size = new System.Drawing.Size(115, 23);
			this.ReadGPIOButton.TabIndex = 31;
			this.ReadGPIOButton.Text = "Update GPIO States";
			this.ReadGPIOButton.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(-6, 1);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(27, 13);
			this.label5.TabIndex = 30;
			this.label5.Text = "Low";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(20, 1);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 13);
			this.label4.TabIndex = 29;
			this.label4.Text = "High";
			// 
			// ClearButton
			// 
			this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ClearButton.Location = new System.Drawing.Point(56, 273);
			this.ClearButton.Name = "ClearButton";
			this.ClearButton.Size = new System.Drawing.Size(56, 23);
			this.ClearButton.TabIndex = 12;
			this.ClearButton.Text = "Clear";
			this.ClearButton.UseVisualStyleBackColor = true;
			// 
			// CopyButton
			// 
			this.CopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CopyButton.Location = new System.Drawing.Point(-3, 273);
			this.CopyButton.Name = "CopyButton";
			this.CopyButton.Size = new System.Drawing.Size(56, 23);
			this.CopyButton.TabIndex = 11;
			this.CopyButton.Text = "Copy";
			this.CopyButton.UseVisualStyleBackColor = true;
			// 
			// HideButton
			// 
			this.HideButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.HideButton.Location = new System.Drawing.Point(-3, 299);
			this.HideButton.Name = "HideButton";
			this.HideButton.Size = new System.Drawing.Size(115, 23);
			this.HideButton.TabIndex = 13;
			this.HideButton.Text = "Hide Monitor";
			this.HideButton.UseVisualStyleBackColor = true;
			// 
			// ReadButton
			// 
			this.ReadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ReadButton.Location = new System.Drawing.Point(56, 247);
			this.ReadButton.Name = "ReadButton";
			this.ReadButton.Size = new System.Drawing.Size(56, 23);
			this.ReadButton.TabIndex = 10;
			this.ReadButton.Text = "Read";
			this.ReadButton.UseVisualStyleBackColor = true;
			// 
			// WriteButton
			// 
			this.WriteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.WriteButton.Location = new System.Drawing.Point(-3, 247);
			this.WriteButton.Name = "WriteButton";
			this.WriteButton.Size = new System.Drawing.Size(56, 23);
			this.WriteButton.TabIndex = 9;
			this.WriteButton.Text = "Write";
			this.WriteButton.UseVisualStyleBackColor = true;
			// 
			// DevDataLabel
			// 
			this.DevDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DevDataLabel.AutoSize = true;
			this.DevDataLabel.Location = new System.Drawing.Point(44, 225);
			this.DevDataLabel.Name = "DevDataLabel";
			this.DevDataLabel.Size = new System.Drawing.Size(30, 13);
			this.DevDataLabel.TabIndex = 23;
			this.DevDataLabel.Text = "Data";
			// 
			// DevData
			// 
			this.DevData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DevData.Hexadecimal = true;
			this.DevData.Location = new System.Drawing.Point(0, 223);
			this.DevData.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.DevData.Name = "DevData";
			this.DevData.Size = new System.Drawing.Size(44, 20);
			this.DevData.TabIndex = 8;
			// 
			// DevRegisterLabel
			// 
			this.DevRegisterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DevRegisterLabel.AutoSize = true;
			this.DevRegisterLabel.Location = new System.Drawing.Point(44, 201);
			this.DevRegisterLabel.Name = "DevRegisterLabel";
			this.DevRegisterLabel.Size = new System.Drawing.Size(69, 13);
			this.DevRegisterLabel.TabIndex = 21;
			this.DevRegisterLabel.Text = "Dev Register";
			// 
			// DevRegister
			// 
			this.DevRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DevRegister.Hexadecimal = true;
			this.DevRegister.Location = new System.Drawing.Point(0, 199);
			this.DevRegister.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.DevRegister.Name = "DevRegister";
			this.DevRegister.Size = new System.Drawing.Size(44, 20);
			this.DevRegister.TabIndex = 7;
			// 
			// DevAddressLabel
			// 
			this.DevAddressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DevAddressLabel.AutoSize = true;
			this.DevAddressLabel.Location = new System.Drawing.Point(44, 177);
			this.DevAddressLabel.Name = "DevAddressLabel";
			this.DevAddressLabel.Size = new System.Drawing.Size(68, 13);
			this.DevAddressLabel.TabIndex = 19;
			this.DevAddressLabel.Text = "Dev Address";
			// 
			// DevAddress
			// 
			this.DevAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DevAddress.Hexadecimal = true;
			this.DevAddress.Location = new System.Drawing.Point(0, 175);
			this.DevAddress.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
			this.DevAddress.Name = "DevAddress";
			this.DevAddress.Size = new System.Drawing.Size(44, 20);
			this.DevAddress.TabIndex = 6;
			// 
			// GPIO7_On
			// 
			this.GPIO7_On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO7_On.BezelColor = System.Drawing.Color.Black;
			this.GPIO7_On.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO7_On.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO7_On.LEDColorOn = System.Drawing.Color.Lime;
			this.GPIO7_On.Location = new System.Drawing.Point(23, 124);
			this.GPIO7_On.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO7_On.Name = "GPIO7_On";
			this.GPIO7_On.Size = new System.Drawing.Size(21, 21);
			this.GPIO7_On.TabIndex = 17;
			this.GPIO7_On.TabStop = false;
			// 
			// GPIO6_On
			// 
			this.GPIO6_On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO6_On.BezelColor = System.Drawing.Color.Black;
			this.GPIO6_On.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO6_On.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO6_On.LEDColorOn = System.Drawing.Color.Lime;
			this.GPIO6_On.Location = new System.Drawing.Point(23, 102);
			this.GPIO6_On.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO6_On.Name = "GPIO6_On";
			this.GPIO6_On.Size = new System.Drawing.Size(21, 21);
			this.GPIO6_On.TabIndex = 16;
			this.GPIO6_On.TabStop = false;
			// 
			// GPIO5_On
			// 
			this.GPIO5_On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO5_On.BezelColor = System.Drawing.Color.Black;
			this.GPIO5_On.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO5_On.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO5_On.LEDColorOn = System.Drawing.Color.Lime;
			this.GPIO5_On.Location = new System.Drawing.Point(23, 80);
			this.GPIO5_On.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO5_On.Name = "GPIO5_On";
			this.GPIO5_On.Size = new System.Drawing.Size(21, 21);
			this.GPIO5_On.TabIndex = 15;
			this.GPIO5_On.TabStop = false;
			// 
			// GPIO4_On
			// 
			this.GPIO4_On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO4_On.BezelColor = System.Drawing.Color.Black;
			this.GPIO4_On.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO4_On.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO4_On.LEDColorOn = System.Drawing.Color.Lime;
			this.GPIO4_On.Location = new System.Drawing.Point(23, 58);
			this.GPIO4_On.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO4_On.Name = "GPIO4_On";
			this.GPIO4_On.Size = new System.Drawing.Size(21, 21);
			this.GPIO4_On.TabIndex = 14;
			this.GPIO4_On.TabStop = false;
			// 
			// GPIO3_On
			// 
			this.GPIO3_On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO3_On.BezelColor = System.Drawing.Color.Black;
			this.GPIO3_On.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO3_On.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO3_On.LEDColorOn = System.Drawing.Color.Lime;
			this.GPIO3_On.Location = new System.Drawing.Point(23, 36);
			this.GPIO3_On.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO3_On.Name = "GPIO3_On";
			this.GPIO3_On.Size = new System.Drawing.Size(21, 21);
			this.GPIO3_On.TabIndex = 13;
			this.GPIO3_On.TabStop = false;
			// 
			// GPIO2_On
			// 
			this.GPIO2_On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO2_On.BezelColor = System.Drawing.Color.Black;
			this.GPIO2_On.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO2_On.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO2_On.LEDColorOn = System.Drawing.Color.Lime;
			this.GPIO2_On.Location = new System.Drawing.Point(23, 14);
			this.GPIO2_On.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO2_On.Name = "GPIO2_On";
			this.GPIO2_On.Size = new System.Drawing.Size(21, 21);
			this.GPIO2_On.TabIndex = 12;
			this.GPIO2_On.TabStop = false;
			// 
			// GPIO7_Off
			// 
			this.GPIO7_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO7_Off.BezelColor = System.Drawing.Color.Black;
			this.GPIO7_Off.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO7_Off.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO7_Off.LEDColorOn = System.Drawing.Color.Red;
			this.GPIO7_Off.Location = new System.Drawing.Point(0, 124);
			this.GPIO7_Off.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO7_Off.Name = "GPIO7_Off";
			this.GPIO7_Off.Size = new System.Drawing.Size(21, 21);
			this.GPIO7_Off.TabIndex = 11;
			this.GPIO7_Off.TabStop = false;
			// 
			// GPIO6_Off
			// 
			this.GPIO6_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO6_Off.BezelColor = System.Drawing.Color.Black;
			this.GPIO6_Off.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO6_Off.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO6_Off.LEDColorOn = System.Drawing.Color.Red;
			this.GPIO6_Off.Location = new System.Drawing.Point(0, 102);
			this.GPIO6_Off.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO6_Off.Name = "GPIO6_Off";
			this.GPIO6_Off.Size = new System.Drawing.Size(21, 21);
			this.GPIO6_Off.TabIndex = 10;
			this.GPIO6_Off.TabStop = false;
			// 
			// GPIO5_Off
			// 
			this.GPIO5_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO5_Off.BezelColor = System.Drawing.Color.Black;
			this.GPIO5_Off.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO5_Off.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO5_Off.LEDColorOn = System.Drawing.Color.Red;
			this.GPIO5_Off.Location = new System.Drawing.Point(0, 80);
			this.GPIO5_Off.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO5_Off.Name = "GPIO5_Off";
			this.GPIO5_Off.Size = new System.Drawing.Size(21, 21);
			this.GPIO5_Off.TabIndex = 9;
			this.GPIO5_Off.TabStop = false;
			// 
			// GPIO4_Off
			// 
			this.GPIO4_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO4_Off.BezelColor = System.Drawing.Color.Black;
			this.GPIO4_Off.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO4_Off.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO4_Off.LEDColorOn = System.Drawing.Color.Red;
			this.GPIO4_Off.Location = new System.Drawing.Point(0, 58);
			this.GPIO4_Off.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO4_Off.Name = "GPIO4_Off";
			this.GPIO4_Off.Size = new System.Drawing.Size(21, 21);
			this.GPIO4_Off.TabIndex = 8;
			this.GPIO4_Off.TabStop = false;
			// 
			// GPIO3_Off
			// 
			this.GPIO3_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO3_Off.BezelColor = System.Drawing.Color.Black;
			this.GPIO3_Off.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO3_Off.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO3_Off.LEDColorOn = System.Drawing.Color.Red;
			this.GPIO3_Off.Location = new System.Drawing.Point(0, 36);
			this.GPIO3_Off.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO3_Off.Name = "GPIO3_Off";
			this.GPIO3_Off.Size = new System.Drawing.Size(21, 21);
			this.GPIO3_Off.TabIndex = 7;
			this.GPIO3_Off.TabStop = false;
			// 
			// GPIO2_Off
			// 
			this.GPIO2_Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO2_Off.BezelColor = System.Drawing.Color.Black;
			this.GPIO2_Off.HighLightColor = System.Drawing.Color.WhiteSmoke;
			this.GPIO2_Off.LedColorOff = System.Drawing.Color.LightGray;
			this.GPIO2_Off.LEDColorOn = System.Drawing.Color.Red;
			this.GPIO2_Off.Location = new System.Drawing.Point(0, 14);
			this.GPIO2_Off.Mode = LEDControl.LEDControl.ItemModes.LED;
			this.GPIO2_Off.Name = "GPIO2_Off";
			this.GPIO2_Off.Size = new System.Drawing.Size(21, 21);
			this.GPIO2_Off.TabIndex = 6;
			this.GPIO2_Off.TabStop = false;
			// 
			// GPIO7_Setting
			// 
			this.GPIO7_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO7_Setting.AutoSize = true;
			this.GPIO7_Setting.Location = new System.Drawing.Point(50, 128);
			this.GPIO7_Setting.Name = "GPIO7_Setting";
			this.GPIO7_Setting.Size = new System.Drawing.Size(61, 17);
			this.GPIO7_Setting.TabIndex = 5;
			this.GPIO7_Setting.Text = "GPIO 7";
			this.GPIO7_Setting.UseVisualStyleBackColor = true;
			// 
			// GPIO6_Setting
			// 
			this.GPIO6_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO6_Setting.AutoSize = true;
			this.GPIO6_Setting.Location = new System.Drawing.Point(50, 106);
			this.GPIO6_Setting.Name = "GPIO6_Setting";
			this.GPIO6_Setting.Size = new System.Drawing.Size(61, 17);
			this.GPIO6_Setting.TabIndex = 4;
			this.GPIO6_Setting.Text = "GPIO 6";
			this.GPIO6_Setting.UseVisualStyleBackColor = true;
			// 
			// GPIO5_Setting
			// 
			this.GPIO5_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO5_Setting.AutoSize = true;
			this.GPIO5_Setting.Location = new System.Drawing.Point(50, 84);
			this.GPIO5_Setting.Name = "GPIO5_Setting";
			this.GPIO5_Setting.Size = new System.Drawing.Size(61, 17);
			this.GPIO5_Setting.TabIndex = 3;
			this.GPIO5_Setting.Text = "GPIO 5";
			this.GPIO5_Setting.UseVisualStyleBackColor = true;
			// 
			// GPIO4_Setting
			// 
			this.GPIO4_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO4_Setting.AutoSize = true;
			this.GPIO4_Setting.Location = new System.Drawing.Point(50, 62);
			this.GPIO4_Setting.Name = "GPIO4_Setting";
			this.GPIO4_Setting.Size = new System.Drawing.Size(61, 17);
			this.GPIO4_Setting.TabIndex = 2;
			this.GPIO4_Setting.Text = "GPIO 4";
			this.GPIO4_Setting.UseVisualStyleBackColor = true;
			// 
			// GPIO3_Setting
			// 
			this.GPIO3_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO3_Setting.AutoSize = true;
			this.GPIO3_Setting.Location = new System.Drawing.Point(50, 40);
			this.GPIO3_Setting.Name = "GPIO3_Setting";
			this.GPIO3_Setting.Size = new System.Drawing.Size(61, 17);
			this.GPIO3_Setting.TabIndex = 1;
			this.GPIO3_Setting.Text = "GPIO 3";
			this.GPIO3_Setting.UseVisualStyleBackColor = true;
			// 
			// GPIO2_Setting
			// 
			this.GPIO2_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GPIO2_Setting.AutoSize = true;
			this.GPIO2_Setting.Location = new System.Drawing.Point(50, 18);
			this.GPIO2_Setting.Name = "GPIO2_Setting";
			this.GPIO2_Setting.Size = new System.Drawing.Size(61, 17);
			this.GPIO2_Setting.TabIndex = 0;
			this.GPIO2_Setting.Text = "GPIO 2";
			this.GPIO2_Setting.UseVisualStyleBackColor = true;
			// 
			// usb_swiss_army_knife
			// 
			this.ClientSize = new System.Drawing.Size(392, 326);
			this.Controls.Add(this.splitContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 360);
			this.Name = "usb_swiss_army_knife";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "USB Bridge Command Monitor";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DevData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DevRegister)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DevAddress)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
