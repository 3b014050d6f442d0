/*
 * Reads a config file path and an optional second argument, builds a MyNfcCmd from them, then
 * polls it every 100 ms through WaitAndWrite until it returns nonzero or Escape is pressed, and
 * finally calls CloseObj. With -R, a nonzero result calls reInit and polling goes on.
 */
using System;
using System.Threading;

namespace Config
{
    internal class Program
    {
        public static String filename = null;
        public static int nport = 1;
        public static MyNfcCmd iNfcCmd = null;
        private static bool bredo = false;
        private static ConsoleKeyInfo key;
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                help();
                return;
            }
            if (args.Length >= 1)
            {
                filename = args[0];
            }
            if (args.Length >= 2)
            {
                try
                {
                    // A second argument that isn't a number from 0 to 255 throws here; "-R" gives
                    // a FormatException that turns on retry mode with one port, while any other
                    // bad text just falls back to one port.
                    nport = Convert.ToByte(args[1]);

                }
                catch (Exception) 
                {
                    bredo = "-R".Equals(args[1]);
                    nport = 1;
                }
            }
            iNfcCmd = new MyNfcCmd(filename, nport);
            while (iNfcCmd != null)
            {
                int nreturn = iNfcCmd.WaitAndWrite();
                if (nreturn != 0)
                {
                    if (!bredo)
                    {
                        break;
                    }
                    iNfcCmd.reInit();
                }
                Thread.Sleep(100);
                if (Console.KeyAvailable)
                {
                    key = Console.ReadKey();
                    // 27 is Escape; any other key is read and ignored.
                    if (key.KeyChar == 27)
                        break;
                }
            }
            iNfcCmd.CloseObj();
        }


        static void help()
        {
            Console.WriteLine("The Tool from cfg to NTAG V1.0");
            Console.WriteLine("Usage : ");
            Console.WriteLine("1) ConfigureCmd xxx.cfg");
            Console.WriteLine("2) ConfigureCmd xxx.cfg nport");
            Console.WriteLine("3) ConfigureCmd xxx.cfg -R");
            Console.WriteLine("nport is the number of nfc cfg ports ,default is 1");
        }

    }
}
