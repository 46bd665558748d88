/*
 * Static wrappers forward each call unchanged to native functions in pac_i9017_15.dll through
 * P/Invoke and return the native status or value as is. The nested LANNOTRA class holds the extern
 * declarations, and the public methods only pass their arguments through. LibDate is the one
 * wrapper that does more: it lets native code fill a byte buffer and then turns that buffer into a
 * string.
 */
using System;
using System.Text;
	
using System.Runtime.InteropServices;

namespace pac9017_15Net
{
	public class pac9017_15
	{
		
		class LANNOTRA
		{
			/// <summary>
			/// No CallingConvention or CharSet is set on any import, so the P/Invoke defaults apply
			/// to every function below.
			/// </summary>
			const string lib = "pac_i9017_15.dll";
			[DllImport(lib)] public static extern short pac_i9017HW_GetLibVersion();
			/// <summary>
			/// No length is passed, so the size of the array the caller allocates is the only bound
			/// on what native code writes.
			/// </summary>
			[DllImport(lib)] public static extern void pac_i9017HW_GetLibDate(byte[] libDate);
			/// <summary>
			/// The ref parameter passes a pointer, so native code writes the firmware value into
			/// the caller's variable while the return value carries the status.
			/// </summary>
			[DllImport(lib)] public static extern short pac_i9017HW_GetFirmwareVersion(int slot, ref short firmware);

			[DllImport(lib)] public static extern short pac_i9017HW_GetSingleEnd(int slot);
			[DllImport(lib)] public static extern void pac_i9017HW_SetSingleEnd(int slot, int selection);

			[DllImport(lib)] public static extern short pac_i9017HW_ReadGainOffset_Info(int slot, int gain, ref ushort gainValue, ref short offsetValue);

			[DllImport(lib)] public static extern short pac_i9017HW_Init(int slot);

			[DllImport(lib)] public static extern uint pac_i9017HW_SetLED(int slot, int channel, int on_off);

			[DllImport(lib)] public static extern short pac_i9017HW_ReadAI(int slot, int ch, int gain, ref float fValue);
			[DllImport(lib)] public static extern short pac_i9017HW_ReadAIHex(int slot, int ch, int gain, ref short iValue);
		
		}
		
		#region 全域變數
		static int[]	slotCurrentChIndex = new int[8];  // 目前卡片的頻道index
		static int[]    slotCurrentGain = new int[8];
		
		#endregion

		public static short		LibVersion()
        {
			return LANNOTRA.pac_i9017HW_GetLibVersion();
        }
		public static short		FirmwareVersion(int slot, ref short firmware)
        {
			return LANNOTRA.pac_i9017HW_GetFirmwareVersion(slot, ref firmware);
        }
        public static string	LibDate()
        { 
			// The 32 bytes here set both the native write bound and the length of the returned
			// string.
			byte[] LibDate = new byte[32];
			LANNOTRA.pac_i9017HW_GetLibDate(LibDate);
			// All 32 bytes are converted, so zero bytes after the date text remain as '\0'
			// characters in the string.
			return AscArr2Str(LibDate);
		}
		public static short		Init(int slot)
        {
			return LANNOTRA.pac_i9017HW_Init(slot);
        }
		public static short		ReadAI(int slot, int ch, int gain, ref Single fValue)
        {
			return LANNOTRA.pac_i9017HW_ReadAI(slot, ch, gain, ref fValue);
        }
		public static short		ReadAIHex(int slot, int ch, int gain, ref Int16 hex16Bit)
        {
			return LANNOTRA.pac_i9017HW_ReadAIHex(slot, ch, gain, ref hex16Bit);
        }
		public static short		Get_SingleEndSelection(int slot)
        {
			return LANNOTRA.pac_i9017HW_GetSingleEnd(slot);
        }
		public static void		Set_SingleEndSelection(int slot, int selection)
        {
			LANNOTRA.pac_i9017HW_SetSingleEnd(slot, selection);
        }
		public static short		GainOffset_Info(int slot, int gain, ref UInt16 gainValue, ref Int16 offsetValue)
        {
			return LANNOTRA.pac_i9017HW_ReadGainOffset_Info(slot, gain, ref gainValue, ref offsetValue);
        }


		public static uint		SetLED(int slot, int channel, int on_off)
		{
			return LANNOTRA.pac_i9017HW_SetLED(slot, channel, on_off);
		}

		/// <summary>
		/// Each ASCII byte becomes two UTF-16 bytes, so a 32-byte input converts to 64 bytes,
		/// all of which are decoded: 32 characters.
		/// </summary>
		static string AscArr2Str(byte[] ascii) 
		{ 
			// Bytes above 0x7F are not valid ASCII and decode to '?' under the default replacement
			// fallback.
			return Encoding.Unicode.GetString( 
				Encoding.Convert(Encoding.ASCII, Encoding.Unicode, ascii), 0, ascii.Length * 2); 
		} 
		public static string Arr2Str(byte[] buffer)
		{
			// The buffer is read as UTF-16 little-endian, two bytes per character, so a 6-byte
			// buffer gives 3 characters.
			return new UnicodeEncoding().GetString(buffer, 0, buffer.Length);
		}
	}
	
}
