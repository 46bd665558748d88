// Device stand-in, part of SimModule (Devices.cs): 011 RemoteConfig: the INIT* pin. A module in
// INIT mode (init=1 in modules.csv) also answers at address 00, at 9600 baud without checksum (IOAPI).
//
// No documented command reads the pin; Utility.SearchINITIO sends this one:
//   $AAI          !AA1 / !AA0             INIT* at the Init side (connected to GND) / not
namespace CommuIO
{
    public partial class SimModule
    {
        private string AnswerInit(string cmd, string aa)
        {
            if (cmd[0] == '$' && cmd.Substring(3) == "I") return "!" + aa + (InitMode ? "1" : "0");
            return null;
        }
    }
}
