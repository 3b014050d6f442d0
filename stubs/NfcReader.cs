// Stand-in for the NFC reader, a device: port n's tag is the file tag<n>.bin.
using System;
using System.IO;

namespace Config
{
    internal class NfcReader
    {
        private String path;

        public NfcReader(int port)
        {
            path = "tag" + port + ".bin";
        }

        public bool TagPresent()
        {
            return File.Exists(path);
        }

        public bool Write(int page, byte[] data)
        {
            byte[] memory = File.ReadAllBytes(path);
            if (page * 4 + data.Length > memory.Length)
                return false;
            data.CopyTo(memory, page * 4);
            File.WriteAllBytes(path, memory);
            return true;
        }

        public void Close()
        {
        }
    }
}
