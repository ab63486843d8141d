/*
 * Turns the first command-line argument, case-insensitively, into a command object, runs it and
 * prints "Done!". Unknown or incomplete arguments print usage instead, and any exception from
 * parsing or running is printed rather than rethrown.
 */
using Ctrip.Mobile.ServiceTool.Cmds;
using System;

namespace Ctrip.Mobile.ServiceTool
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                ICmd cmd;
                if (ParseArgs(args, out cmd))
                {
                    cmd.Execute();
                    Console.WriteLine("Done!");
                }
                else
                {
                    PrintUsage();
                }
            }
            catch(Exception e)
            {
                // Also catches constructor errors; for example, an empty uid argument throws
                // ArgumentNullException, which is printed here.
                Console.WriteLine(e);
            }
        }

        private static bool ParseArgs(string[] args, out ICmd cmd)
        {
            if (args.Length == 0)
            {
                cmd = null;
                return false;
            }

            // Trimmed and upper-cased so that " gen " and "Gen" both match "GEN".
            string arg1 = args[0].Trim().ToUpper();
            bool ret = false;
            cmd = null;

            switch (arg1)
            {
                case "GEN":
                    // A missing second argument leaves ret false, so Main prints usage instead of
                    // failing. Arguments beyond the second are ignored.
                    if (args.Length >= 2)
                    {
                        cmd = new GenerateAuthTicketCmd(args[1]);
                        ret = true;
                    }
                    break;

                case "DECRYPT":
                    if (args.Length >= 2)
                    {
                        cmd = new DecryptAuthTicketCmd(args[1]);
                        ret = true;
                    }
                    break;

                // Needs no further argument, and any extra ones are ignored.
                case "GENKEY":
                    cmd = new GenerateKeyCmd();
                    ret = true;
                    break;

                default:
                    cmd = null;
                    ret = false;
                    break;
            }

            return ret;
        }

        private static void PrintUsage()
        {
            Console.WriteLine("Usage: AuthTool [gen <uid>]|[decrypt <ticket>]|[genkey]");
            Console.WriteLine("  gen      - generate a new authentication ticket using the spcified user id.");
            Console.WriteLine("  decrypt  - decrypt the authencation ticket and print the decrypted user id.");
            Console.WriteLine("  genkey   - generate the encryption key.");
        }
    }
}
