// Stand-in for the host's utility library (Utility.dll), part of Utility, Document and Log: searching the ports and the backplane, the search option, reading a CSV file (part 003).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static partial class Utility
    {
        /// <summary>The port opened for a search; -1 when none. Closing it ends the search.</summary>
        private static short searchPort = -1;

        /// <summary>Opens a port for a search, at 9600 N81; the search changes baud and format.</summary>
        public static short OpenCom(int port)
        {
            short result = IOAPI.uart_Open((short)port, 9600, 8, 0, 1);
            if (result == IOAPI.ERR_NO_ERROR) searchPort = (short)port;
            return result;
        }

        public static short CloseCom(int port)
        {
            if (searchPort == port) searchPort = -1;
            return IOAPI.uart_Close((short)port);
        }

        /// <summary>The addresses a search covers: the stand-in's bound, to keep a search short.</summary>
        private const short lastSearchAddress = 0x1F;

        /// <summary>
        /// Searches the port of sOption (opened by OpenCom): $AAM to each address 0..1F, at each
        /// baud rate 1200..115200, without and with checksum, in each format of sOption.
        /// SearchingEvent per probe, FindIOEvent per module that answers; the port's list in
        /// IOAPI.InterfaceContainer is made anew. Runs on the caller's thread and ends early when
        /// the port is closed (CloseCom) from a handler of the events.
        /// </summary>
        public static void SearchComport()
        {
            short port = sOption.portNumber;
            ClientInterface client = Client(port);
            bool[] formats = { sOption.useN81, sOption.useN82, sOption.useEven, sOption.useOdd };
            for (int f = 0; f < formats.Length; f++)
            {
                if (!formats[f]) continue;
                for (short address = 0; address <= lastSearchAddress; address++)
                {
                    for (int baud = 3; baud <= 10; baud++)
                    {
                        for (short checksum = 0; checksum <= 1; checksum++)
                        {
                            if (searchPort != port) return;
                            CIO io = new CIO();
                            io.usePort = port;
                            io.netAddress = address;
                            io.useBaudrate = baud;
                            io.useChecksum = checksum;
                            io.useStopBit = (short)(f == 1 ? 2 : 1);
                            io.useParity = (short)(f == 2 ? 2 : f == 3 ? 1 : 0);
                            io.useTimeout = 100;
                            IOAPI.uart_ChangeBaudrate(port, Var.BaudRateSelection[baud]);
                            IOAPI.uart_ChangeFormat(port, (byte)io.useDataBit, (byte)io.useParity, (byte)io.useStopBit);
                            EventCenter.Searching(io);
                            Probe(client, io);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches each slot of the backplane with $00M (115200, no checksum): SearchingEvent per
        /// slot, FindIOEvent per module; the backplane's list in IOAPI.InterfaceContainer is made anew.
        /// </summary>
        public static void SearchBackPlane()
        {
            ClientInterface client = Client(SimBus.BackPlanePort);
            int slots = Platform.GetSlotCount();
            for (short slot = 0; slot < slots; slot++)
            {
                CIO io = new CIO();
                io.usePort = SimBus.BackPlanePort;
                io.slotLocate = slot;
                io.netAddress = 0;
                io.useBaudrate = 10;
                io.useTimeout = 100;
                Platform.ChangeToSlot((byte)slot);
                EventCenter.Searching(io);
                Probe(client, io);
            }
        }

        /// <summary>The port's entry of IOAPI.InterfaceContainer, emptied for a new search.</summary>
        private static ClientInterface Client(short port)
        {
            foreach (ClientInterface c in IOAPI.InterfaceContainer)
            {
                if (c.portIndex == port)
                {
                    c.Clear();
                    return c;
                }
            }
            ClientInterface client = new ClientInterface();
            client.portIndex = port;
            IOAPI.InterfaceContainer.Add(client);
            return client;
        }

        /// <summary>Asks io's module its name; one that answers is filled in, listed and announced.</summary>
        private static void Probe(ClientInterface client, CIO io)
        {
            CmdDebug dbg = new CmdDebug("Search");
            string reply = string.Empty;
            if (IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "M"), ref reply) != IOAPI.ERR_NO_ERROR) return;
            // !AA<name>
            string id = reply.Substring(3);
            Document.LoadModuleINI(id, ref io);
            io.module.ID = id;
            io.module.searchedIDResult = reply;
            client.Add(io);
            EventCenter.FindIO(io);
        }
    }

    public static partial class Document
    {
        /// <summary>Keeps the search option in SearchOption.ini of the host's folder.</summary>
        public static void SaveSearchOption()
        {
            SearchComportOption opt = Utility.sOption;
            File.WriteAllLines(FileUtil.GetAppPath() + "SearchOption.ini", new string[] {
                "PortNumber=" + opt.portNumber,
                "N81=" + opt.useN81,
                "N82=" + opt.useN82,
                "Even=" + opt.useEven,
                "Odd=" + opt.useOdd });
        }
    }

    public partial class Log
    {
        /// <summary>
        /// The lines of the file whose column (split at separator) is not empty, the header line
        /// first when withHeader; at most count lines after the header, all when count is -1.
        /// </summary>
        public List<string> ReadAll(int count, char separator, int column, bool withHeader)
        {
            List<string> lines = new List<string>();
            bool header = true;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] values = line.Split(separator);
                if (column >= values.Length || values[column].Trim().Length == 0) continue;
                if (header)
                {
                    header = false;
                    if (withHeader) lines.Add(line);
                    continue;
                }
                if (count >= 0 && lines.Count - (withHeader ? 1 : 0) >= count) break;
                lines.Add(line);
            }
            return lines;
        }
    }
}
