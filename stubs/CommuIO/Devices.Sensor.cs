// Device stand-in, part of SimModule (Devices.cs): 005 AI_Thermometer: the 1-wire sensors.
namespace CommuIO
{
    public partial class SimModule
    {
        private string AnswerSensor(string cmd, string aa)
        {
            return null;
        }
    }
}
