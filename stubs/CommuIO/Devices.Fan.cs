// Device stand-in, part of SimModule (Devices.cs): 010 IPTO: the fan controller's channels.
namespace CommuIO
{
    public partial class SimModule
    {
        private string AnswerFan(string cmd, string aa)
        {
            return null;
        }
    }
}
