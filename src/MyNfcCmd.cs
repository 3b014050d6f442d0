/*
 * Copies one file's bytes onto the tag at each of several reader ports, writing each newly
 * presented tag once. The constructor reads the file and opens the readers through reInit.
 * WaitAndWrite is then called repeatedly to poll every port, and CloseObj releases the readers.
 */
using System;
using System.IO;

namespace Config
{
    internal class MyNfcCmd
    {
        private String filename;
        private byte[] data;
        private NfcReader[] readers;
        /// <summary>
        /// Holds one flag per port, set once the tag now present has been handled and cleared when
        /// the port reports no tag, so the next tag placed there gets written.
        /// </summary>
        private bool[] written;

        public MyNfcCmd(String filename, int nport)
        {
            this.filename = filename;
            readers = new NfcReader[nport];
            written = new bool[nport];
            reInit();
        }

        public void reInit()
        {
            // Closes readers left from an earlier call; when the constructor calls this, every
            // slot is still null.
            CloseObj();
            data = File.Exists(filename) ? File.ReadAllBytes(filename) : null;
            for (int i = 0; i < readers.Length; i++)
            {
                readers[i] = new NfcReader(i + 1);
            }
        }

        public int WaitAndWrite()
        {
            if (data == null)
            {
                Console.WriteLine("Cannot read " + filename);
                return 1;
            }
            for (int i = 0; i < readers.Length; i++)
            {
                if (!readers[i].TagPresent())
                    written[i] = false;
                else if (!written[i])
                {
                    // The flag is set before the write, so a tag whose write failed is not retried
                    // until it is removed. The failure also returns 2 at once, leaving later ports
                    // unpolled on that pass.
                    written[i] = true;
                    if (!readers[i].Write(4, data))
                    {
                        Console.WriteLine("Port " + (i + 1) + ": write failed");
                        return 2;
                    }
                    Console.WriteLine("Port " + (i + 1) + ": written");
                }
            }
            return 0;
        }

        public void CloseObj()
        {
            foreach (NfcReader reader in readers)
            {
                if (reader != null)
                    reader.Close();
            }
        }
    }
}
