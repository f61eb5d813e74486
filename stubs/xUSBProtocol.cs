// Stand-in for the USB-to-I2C/SPI/GPIO bridge and its driver (namespace xUSBProtocol), which can't be had here.
// A plain model of the bridge's state that answers from what was written to it; only the members the monitor calls.
using System;
using System.Windows.Forms;
using USBStatus = evtarix.usb.usb_swiss_army_knife.USBStatus;
using ResistorValue = evtarix.usb.usb_swiss_army_knife.ResistorValue;

namespace xUSBProtocol
{
	public class xUSBProtocol
	{
		#region Stand-in State

		public static bool Attached = true; //Detaches every bridge, for tests.
		public static int[] InputLevels = new int[8]; //ADS7870 input level on each channel, for tests.

		public enum BusSpeed { kHz100, kHz400 };
		public enum EEPROM_Status { Success, Validation_Failed, Device_Not_Found };

		public struct Status
		{
			USBStatus value;
			public static implicit operator Status(USBStatus s) { Status r; r.value = s; return r; }
			public static implicit operator USBStatus(Status s) { return s.value; }
		}

		public bool ShowProgressBar = false;

		string version_text = "";
		byte[,] registers = new byte[128, 256];
		byte[] register_pointer = new byte[128];
		byte port0 = 0;
		byte[][] spi_data = new byte[8][];
		byte[] eeprom = new byte[65536];

		#endregion

		#region Connection

		public void ReInitialize(byte[] image, string version)
		{
			if (Attached)
				version_text = version;
		}

		public USBStatus version(ref string v)
		{
			v = Attached ? version_text : "";
			return Attached ? USBStatus.Success : USBStatus.Device_Not_Found;
		}

		public USBStatus setPullUps(ResistorValue sda, ResistorValue scl, ResistorValue p1, byte p0)
		{
			return Attached ? USBStatus.Success : USBStatus.Device_Not_Found;
		}

		public USBStatus setBusSpeed(BusSpeed speed)
		{
			return Attached ? USBStatus.Success : USBStatus.Device_Not_Found;
		}

		#endregion

		#region I2C

		//The first byte written sets the register pointer, the rest are stored from there on.
		void I2CWrite(int addr, byte[] data, int start, int count)
		{
			if (count > 0)
				register_pointer[addr & 0x7f] = data[start];
			for (int i = 1; i < count; i++)
				registers[addr & 0x7f, register_pointer[addr & 0x7f]++] = data[start + i];
		}

		void I2CRead(int addr, byte[] data, int start, int count)
		{
			for (int i = 0; i < count; i++)
				data[start + i] = registers[addr & 0x7f, register_pointer[addr & 0x7f]++];
		}

		public USBStatus i2cWriteByteToRegister(byte addr, byte reg, byte data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			I2CWrite(addr, new byte[] { reg, data }, 0, 2);
			return USBStatus.Success;
		}

		public USBStatus i2cReadByteFromRegister(byte addr, byte reg, ref byte data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			byte[] read = new byte[1];
			I2CWrite(addr, new byte[] { reg }, 0, 1);
			I2CRead(addr, read, 0, 1);
			data = read[0];
			return USBStatus.Success;
		}

		public USBStatus genericI2cWrite(byte[] data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			I2CWrite(data[0], data, 1, data.Length - 1);
			return USBStatus.Success;
		}

		public USBStatus genericI2cRead(byte addr, int write_cnt, int read_cnt, ref byte[] data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			I2CWrite(addr, data, 0, write_cnt);
			I2CRead(addr, data, 2, read_cnt);
			return USBStatus.Success;
		}

		//data[0] flags, data[1] address; laid out as the monitor's General Access reads it.
		//The bytes read come back from data[2], with their count in data[0].
		public USBStatus generalI2CAccess(ref byte[] data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			int offset = 1;
			int read_addr = data[1] >> 1;
			int read_cnt = 0;
			if ((data[0] & 0x10) != 0)
			{
				I2CWrite(data[1] >> 1, data, 3, data[2]);
				offset += data[2] + 2;
			}
			if ((data[0] & 0x20) != 0)
			{
				if ((data[0] & 0x01) != 0)
					read_addr = data[offset++] >> 1;
				read_cnt = ((data[0] & 0x04) != 0) ? data[offset] : 1;
			}
			if (data.Length < read_cnt + 2)
				Array.Resize(ref data, read_cnt + 2);
			I2CRead(read_addr, data, 2, read_cnt);
			data[0] = (byte)read_cnt;
			return USBStatus.Success;
		}

		#endregion

		#region GPIO, SPI, ADS7870 and EasyScale

		//Pins whose mask bit is 0 take the data's bits.
		public USBStatus ReadWritePort0(byte mask, byte data, ref byte read)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			port0 = (byte)((port0 & mask) | (data & ~mask));
			read = port0;
			return USBStatus.Success;
		}

		public USBStatus SPIWrite(ref byte[] data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			spi_data[data[1] & 0x07] = new byte[data[2]];
			Array.Copy(data, 3, spi_data[data[1] & 0x07], 0, data[2]);
			return USBStatus.Success;
		}

		public USBStatus SPIRead(ref byte[] data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			byte[] last = spi_data[data[1] & 0x07] ?? new byte[0];
			int count = data[3];
			for (int i = 0; i < count; i++)
				data[i + 2] = (i < last.Length) ? last[i] : (byte)0;
			return USBStatus.Success;
		}

		public USBStatus ADS7870Convert(ref byte[] data)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			int[] gains = { 1, 2, 4, 5, 8, 10, 16, 20 };
			int result = Math.Min(InputLevels[data[1] & 0x07] * gains[(data[1] >> 4) & 0x07], 4095);
			for (int i = 0; i < data[2]; i++)
			{
				data[i * 2 + 3] = (byte)(result >> 8);
				data[i * 2 + 4] = (byte)result;
			}
			return USBStatus.Success;
		}

		public USBStatus PortStateOperation(ref byte[] command)
		{
			return Attached ? USBStatus.Success : USBStatus.Device_Not_Found;
		}

		//Raw report: taken, and answered with the report itself.
		public Status ReadWriteUSB(ref byte[] ReadData, byte[] WriteData)
		{
			if (!Attached) return USBStatus.Device_Not_Found;
			ReadData = (byte[])WriteData.Clone();
			return USBStatus.Success;
		}

		#endregion

		#region EEPROM

		void ShowProgress(ToolStripProgressBar prgsbar, int done, int total)
		{
			if (ShowProgressBar && prgsbar != null)
			{
				prgsbar.Maximum = total;
				prgsbar.Value = done;
			}
		}

		public EEPROM_Status putImageOnEEPROM(byte[] Data, int StartAddress, bool validate, ref ToolStripProgressBar prgsbar)
		{
			if (!Attached) return EEPROM_Status.Device_Not_Found;
			for (int i = 0; i < Data.Length; i++)
			{
				eeprom[StartAddress + i] = Data[i];
				ShowProgress(prgsbar, i + 1, Data.Length);
			}
			return validate ? validateImageOnEEPROM(Data, StartAddress, ref prgsbar) : EEPROM_Status.Success;
		}

		public EEPROM_Status validateImageOnEEPROM(byte[] Data, int StartAddress, ref ToolStripProgressBar prgsbar)
		{
			if (!Attached) return EEPROM_Status.Device_Not_Found;
			for (int i = 0; i < Data.Length; i++)
			{
				ShowProgress(prgsbar, i + 1, Data.Length);
				if (eeprom[StartAddress + i] != Data[i])
					return EEPROM_Status.Validation_Failed;
			}
			return EEPROM_Status.Success;
		}

		public EEPROM_Status ReadEEPROM(ref byte[] Data, int StartAddress, ref ToolStripProgressBar prgsbar)
		{
			if (!Attached) return EEPROM_Status.Device_Not_Found;
			for (int i = 0; i < Data.Length; i++)
			{
				Data[i] = eeprom[StartAddress + i];
				ShowProgress(prgsbar, i + 1, Data.Length);
			}
			return EEPROM_Status.Success;
		}

		#endregion
	}

	//The monitor's access to its history RichTextBox.
	public class RTB_access
	{
		public bool en;

		public RTB_access(RichTextBox r)
		{
		}
	}
}
