// Stand-in for the state of a MetaTrader trade server (manager accounts, groups, trading accounts)
// and of its MAM plugin (master accounts). It is read from one plain text file; server.dat beside
// this file describes the line format in its header.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Elviria.TradeServerStub
{
    public sealed class StubGroup
    {
        public string Name;
        public int Enable;
        public int Leverage;
        public List<int[]> Securities = new List<int[]>();
        public List<string> Margins = new List<string>();
    }

    public sealed class StubAccount
    {
        public int Login;
        public string Group;
        public int Leverage;
        public double Balance;
        public double Equity;
        public double Margin;
    }

    public sealed class ServerData
    {
        public Dictionary<int, string> Managers = new Dictionary<int, string>();
        public Dictionary<int, string> Masters = new Dictionary<int, string>();
        public List<StubGroup> Groups = new List<StubGroup>();
        public List<StubAccount> Accounts = new List<StubAccount>();

        public static ServerData Load(string path)
        {
            var data = new ServerData();
            StubGroup group = null;
            int number = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                number++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (f[0])
                    {
                        case "manager":
                            data.Managers[Int(f[1])] = f[2];
                            break;
                        case "master":
                            data.Masters[Int(f[1])] = f[2];
                            break;
                        case "group":
                            group = new StubGroup { Name = f[1], Enable = Int(f[2]), Leverage = Int(f[3]) };
                            data.Groups.Add(group);
                            break;
                        case "sec":
                            group.Securities.Add(new[] { Int(f[1]), Int(f[2]), Int(f[3]) });
                            break;
                        case "margin":
                            // Kept as the checked wire text: symbol swap_long swap_short margin_divider.
                            group.Margins.Add(f[1] + " " + Num(f[2]) + " " + Num(f[3]) + " " + Num(f[4]));
                            break;
                        case "account":
                            data.Accounts.Add(new StubAccount
                            {
                                Login = Int(f[1]), Group = f[2], Leverage = Int(f[3]),
                                Balance = Dbl(f[4]), Equity = Dbl(f[5]), Margin = Dbl(f[6])
                            });
                            break;
                        default:
                            throw new FormatException("unknown record " + f[0]);
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is NullReferenceException)
                {
                    throw new FormatException(path + ":" + number + ": " + ex.Message, ex);
                }
            }
            return data;
        }

        private static int Int(string s) => int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);

        private static double Dbl(string s) => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

        internal static string Num(double d) => d.ToString("R", CultureInfo.InvariantCulture);

        private static string Num(string s) => Num(Dbl(s));
    }
}
