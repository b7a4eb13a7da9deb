// Stand-in for the FTDI D2XX driver's .NET wrapper (FTD2XX_NET), which no package registry serves.
// It holds only the members that App.FtdiSerialPort calls. Instead of asking a USB driver, it lists
// the devices named in the environment variable FTDI_DEVICES, one "serial,description,port" entry
// each, separated by ';' (the port is the path that SerialPort opens, such as a pty).
namespace FTD2XX_NET
{
    using System;
    using System.Collections.Generic;

    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint LocId;
            public string SerialNumber;
            public string Description;
            public string ComPort;
        }

        private FT_DEVICE_INFO_NODE opened;

        private static List<FT_DEVICE_INFO_NODE> ListDevices()
        {
            var devices = new List<FT_DEVICE_INFO_NODE>();
            string listed = Environment.GetEnvironmentVariable("FTDI_DEVICES") ?? string.Empty;
            foreach (string entry in listed.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                if (fields.Length != 3) continue;
                devices.Add(new FT_DEVICE_INFO_NODE { LocId = (uint)devices.Count + 1, SerialNumber = fields[0], Description = fields[1], ComPort = fields[2] });
            }
            return devices;
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)ListDevices().Count;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Fills the caller's array, which must hold at least as many entries as there are devices.
        /// </summary>
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            List<FT_DEVICE_INFO_NODE> devices = ListDevices();
            for (int i = 0; i < devices.Count && i < devicelist.Length; i++)
            {
                devicelist[i] = devices[i];
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByLocation(uint location)
        {
            opened = ListDevices().Find(d => d.LocId == location);
            return opened == null ? FT_STATUS.FT_DEVICE_NOT_FOUND : FT_STATUS.FT_OK;
        }

        public FT_STATUS GetSerialNumber(out string SerialNumber)
        {
            SerialNumber = opened?.SerialNumber ?? string.Empty;
            return opened == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            ComPortName = opened?.ComPort ?? string.Empty;
            return opened == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        /// <summary>
        /// A pty has no pins to set, so an open device accepts any mask and mode.
        /// </summary>
        public FT_STATUS SetBitMode(byte Mask, byte BitMode)
        {
            return opened == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            opened = null;
            return FT_STATUS.FT_OK;
        }
    }
}
