/*
 * Binds managed static methods to functions exported by pac_i9017W.dll, each addressed by a slot
 * number. They cover a 14-bit analog read, per-gain gain and offset values, stored default
 * settings, saved dates and a dump call. No state is kept on the managed side, so any required
 * call order comes from the native library. Each call returns a short result code, and outputs
 * come back through ref parameters.
 */
namespace LANNOTRA 
{
    public class pac9017cal
    {
        public class LANNOTRA
        {
            /// <summary>
            /// The reading lands in h14BitVal, not in the return value, so check the returned short
            /// before trusting it.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_ReadAI14")]
            public static extern short pac_i9017W_ReadAI14(
                short slot, 
                int iChannel, 
                short Gain, 
                ref short h14BitVal);

            /// <summary>
            /// Values pass by value, and RegistorType reaches the native side unchanged.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_SaveDefaultSetting")]
            public static extern short pac_i9017W_SaveDefaultSetting(
                short slot, 
                short  Gain, 
                ushort GainValue, 
                short  OffsetValue,
                short  RegistorType);

            /// <summary>
            /// C# requires GainValue and OffsetValue to be assigned before passing them by ref,
            /// even though the native call fills them.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_ReadGainOffset_Info")]
            public static extern short pac_i9017W_ReadGainOffset_Info(
                short slot,  
                short  Gain,
                ref ushort GainValue,
                ref short  OffsetValue);

            /// <summary>
            /// Has the same outputs as ReadGainOffset_Info, plus RegistorType as an extra input.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_LoadDefaultSetting")]
            public static extern short pac_i9017W_LoadDefaultSetting(
                short slot, 
                short  Gain,
                ref ushort GainValue,
                ref short  OffsetValue,
                short  RegistorType);

            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_RecoverDefaultSetting")]
            public static extern short pac_i9017W_RecoverDefaultSetting(
                short slot, 
                short  RegistorType);

            /// <summary>
            /// The inputs mirror ReadGainOffset_Info's outputs, with gain unsigned and offset
            /// signed, so negative offsets can be passed.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_SetGainOffset_Info")]
            public static extern short pac_i9017W_SetGainOffset_Info(
                short slot, 
                short  Gain, 
                ushort GainValue, 
                short  offsetValue);

            /// <summary>
            /// The managed side does no range check on year, month or day.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_SaveUserDate")]
            public static extern short pac_i9017W_SaveUserDate(
                short slot, 
                short year, 
                short month, 
                short day);

            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_SaveDefaultDate")]
            public static extern short pac_i9017W_SaveDefaultDate(
                short slot, 
                short year, 
                short month, 
                short day);
            
            /// <summary>
            /// The date returns through the three ref shorts.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_LoadDefaultDate")]
            public static extern short pac_i9017W_LoadDefaultDate(
                short slot,
                ref short year,
                ref short month,
                ref short day);
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_LoadUserDate")]
            public static extern short pac_i9017W_LoadUserDate(
                short slot, 
                ref short year, 
                ref short month, 
                ref short day);

            /// <summary>
            /// Takes only the slot and returns only the status code.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i9017W.dll", EntryPoint = "pac_i9017W_DumpEEP")]
            public static extern short pac_i9017W_DumpEEP(short slot);
        }
    }
}
