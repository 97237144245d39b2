using System;
using Microsoft.ElvoTra.CISF.Security.AuthZServices;

namespace Example
{
    /// <summary>
    /// Prints what the library makes of each argument: an RDN prefix value, an RDN prefix name, or
    /// a "domain\account" name. With no argument it lists the RDN prefixes.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                string[] names = AuthZGlobals.RDNPrefix.GetNames();
                string[] values = AuthZGlobals.RDNPrefix.GetValues();
                for (int i = 0; i < names.Length; i++)
                {
                    Console.WriteLine(names[i] + " = " + values[i]);
                }
            }

            foreach (string arg in args)
            {
                string value = AuthZGlobals.RDNPrefix.Parse(arg);
                if (AuthZGlobals.RDNPrefix.IsDefined(arg))
                {
                    Console.WriteLine(arg + " is " + AuthZGlobals.RDNPrefix.GetName(arg));
                }
                else if (value != null)
                {
                    Console.WriteLine(arg + " = " + value);
                }
                else
                {
                    string[] parts = AuthZGlobals.ParseName(arg);
                    Console.WriteLine(arg + ": Domain \"" + parts[(int)AuthZGlobals.NamePart.Domain]
                        + "\", sAMAccountName \"" + parts[(int)AuthZGlobals.NamePart.sAMAccountName] + "\"");
                }
            }
        }
    }
}
