/*
 * Each test starts in its own new temporary directory holding a 17-byte tag1.bin, the file that
 * port 1's reader writes to.
 */
using System;
using System.IO;
using Xunit;

namespace Config
{
    public class Tests
    {
        public Tests()
        {
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            File.WriteAllBytes("tag1.bin", new byte[17]);
        }

        [Fact]
        public void WritesEachTagOnce()
        {
            File.WriteAllBytes("robot.cfg", new byte[] { 7 });
            File.WriteAllBytes("tag2.bin", new byte[17]);
            MyNfcCmd cmd = new MyNfcCmd("robot.cfg", 2);
            Assert.Equal(0, cmd.WaitAndWrite());
            // Page 4 is byte offset 16, so the one-byte file exactly fills the last byte of a
            // 17-byte tag.
            Assert.Equal(7, File.ReadAllBytes("tag2.bin")[16]);
            File.Delete("tag1.bin");
            File.WriteAllBytes("tag2.bin", new byte[16]);
            // Port 1 found no tag, so its flag is cleared. Port 2 is still marked written, so its
            // new 16-byte tag is left alone.
            Assert.Equal(0, cmd.WaitAndWrite());
            File.WriteAllBytes("tag1.bin", new byte[16]);
            // The new tag on port 1 is written, but 16 + 1 bytes exceed its 16, so the call
            // returns 2.
            Assert.Equal(2, cmd.WaitAndWrite());
        }

        [Fact]
        public void MainWritesOrStops()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new String[0] });
            Assert.Contains("Usage", output.ToString());
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new String[] { "robot.cfg" } });
            // All console output goes to one writer, so each Contains check also sees earlier
            // messages.
            Assert.Contains("Cannot read", output.ToString());
            File.WriteAllBytes("robot.cfg", new byte[] { 7 });
            Program.iNfcCmd.reInit();
            Assert.Equal(0, Program.iNfcCmd.WaitAndWrite());
            Assert.Equal(7, File.ReadAllBytes("tag1.bin")[16]);
        }
    }
}
