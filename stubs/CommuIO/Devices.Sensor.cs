// Device stand-in, part of SimModule (Devices.cs): 005 AI_Thermometer: the 1-wire sensors.
// The module has aiCh ports; on each, the sensors of its setting portN ("serial:temperature" or
// "serial:temperature:index", space separated; serial 16 hex digits). Each port has 20 indexes
// that hold a sensor's serial, FFFFFFFFFFFFFFFF when free. A scan lists the sensors on the wire
// that hold no index (new); an index freed by the remove command puts its sensor on the removed
// list until it is assigned again. There is no documented command set; these are used (P port,
// one hex digit; NN, II two hex digits):
//   $AAWSP        !AA                     scan port P anew (the module scans at power-up too)
//   $AAWNP        !AANN                   count of new sensors of the last scan
//   $AAWUPNN      !AA<serial>             serial of new sensor NN (FFFFFFFFFFFFFFFF: none)
//   $AAWCP        !AANN                   count of indexes to read: highest assigned index + 1
//   $AAWIPII      !AA<serial>             serial at index II (FFFFFFFFFFFFFFFF: free)
//   $AAWAPNNII    !AA                     assign new sensor NN to index II (?AA when II is taken)
//   $AAWDPII      !AA                     remove index II (?AA when free)
//   $AAWRP        !AANN                   count of removed sensors
//   $AAWLPNN      !AA<serial>             serial of removed sensor NN
//   $AAWTPII      !AA+ddd.dd              temperature of the sensor at index II (?AA: free, or
//                                         the sensor is not on the wire)
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CommuIO
{
    /// <summary>One 1-wire sensor on a port.</summary>
    public class OneWireSensor
    {
        public ulong Serial;
        public float Temperature;
    }

    /// <summary>One port of the thermometer: the sensors on its wire and its index table.</summary>
    public class SensorPort
    {
        public const ulong None = 0xFFFFFFFFFFFFFFFF;
        public List<OneWireSensor> Wired = new List<OneWireSensor>();
        public ulong[] Index = new ulong[20];
        public List<ulong> New = new List<ulong>();
        public List<ulong> Removed = new List<ulong>();

        public SensorPort()
        {
            for (int i = 0; i < Index.Length; i++) Index[i] = None;
        }

        /// <summary>New: the sensors on the wire that hold no index.</summary>
        public void Scan()
        {
            New.Clear();
            foreach (OneWireSensor s in Wired)
            {
                if (Array.IndexOf(Index, s.Serial) < 0) New.Add(s.Serial);
            }
        }

        public OneWireSensor At(int index)
        {
            foreach (OneWireSensor s in Wired)
            {
                if (s.Serial == Index[index]) return s;
            }
            return null;
        }
    }

    public partial class SimModule
    {
        private SensorPort[] sensorPorts;

        /// <summary>The sensor ports, from the settings port0.. on first use; null when the module has none.</summary>
        public SensorPort[] SensorPorts
        {
            get
            {
                if (sensorPorts == null && Settings.ContainsKey("port0"))
                {
                    sensorPorts = new SensorPort[AICh];
                    for (int p = 0; p < AICh; p++)
                    {
                        sensorPorts[p] = new SensorPort();
                        foreach (string item in Setting("port" + p, "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] f = item.Split(':');
                            OneWireSensor s = new OneWireSensor();
                            s.Serial = Convert.ToUInt64(f[0], 16);
                            s.Temperature = float.Parse(f[1], CultureInfo.InvariantCulture);
                            sensorPorts[p].Wired.Add(s);
                            if (f.Length > 2) sensorPorts[p].Index[int.Parse(f[2])] = s.Serial;
                        }
                        sensorPorts[p].Scan();
                    }
                }
                return sensorPorts;
            }
        }

        private string AnswerSensor(string cmd, string aa)
        {
            string body = cmd.Substring(3);
            if (cmd[0] != '$' || body.Length < 3 || body[0] != 'W' || SensorPorts == null) return null;
            int p = Convert.ToInt32(body.Substring(2, 1), 16);
            string args = body.Substring(3);
            if (p >= SensorPorts.Length) return "?" + aa;
            SensorPort port = SensorPorts[p];
            int n = args.Length >= 2 ? Convert.ToInt32(args.Substring(0, 2), 16) : 0;
            switch (body[1].ToString() + args.Length)
            {
                case "S0":
                    port.Scan();
                    return "!" + aa;
                case "N0":
                    return "!" + aa + port.New.Count.ToString("X2");
                case "U2":
                    return "!" + aa + (n < port.New.Count ? port.New[n] : SensorPort.None).ToString("X16");
                case "C0":
                    int count = 0;
                    for (int i = 0; i < port.Index.Length; i++)
                    {
                        if (port.Index[i] != SensorPort.None) count = i + 1;
                    }
                    return "!" + aa + count.ToString("X2");
                case "I2":
                    return "!" + aa + (n < port.Index.Length ? port.Index[n] : SensorPort.None).ToString("X16");
                case "A4":
                    int index = Convert.ToInt32(args.Substring(2, 2), 16);
                    if (n >= port.New.Count || index >= port.Index.Length || port.Index[index] != SensorPort.None) return "?" + aa;
                    int old = Array.IndexOf(port.Index, port.New[n]);
                    if (old >= 0) port.Index[old] = SensorPort.None;
                    port.Index[index] = port.New[n];
                    port.Removed.Remove(port.New[n]);
                    return "!" + aa;
                case "D2":
                    if (n >= port.Index.Length || port.Index[n] == SensorPort.None) return "?" + aa;
                    port.Removed.Add(port.Index[n]);
                    port.Index[n] = SensorPort.None;
                    return "!" + aa;
                case "R0":
                    return "!" + aa + port.Removed.Count.ToString("X2");
                case "L2":
                    return "!" + aa + (n < port.Removed.Count ? port.Removed[n] : SensorPort.None).ToString("X16");
                case "T2":
                    OneWireSensor s = n < port.Index.Length ? port.At(n) : null;
                    if (s == null) return "?" + aa;
                    return "!" + aa + (s.Temperature < 0 ? "-" : "+") + Math.Abs(s.Temperature).ToString("000.00", CultureInfo.InvariantCulture);
            }
            return "?" + aa;
        }
    }
}
