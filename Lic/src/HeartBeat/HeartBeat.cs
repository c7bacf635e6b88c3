namespace Lic.HeartBeat
{
    using Lic.Processes;
    using Lic.Tools;
    using System;
    using System.Collections;
    using System.Security;
    using System.Text.RegularExpressions;
    using System.Xml;

    public static class HeartBeat
    {
        public static void heartbeat()
        {
            string text1 = string.Empty;
            WebService service1 = new WebService();
            try
            {
                string text2 = SecurityTools.getRegisteredWebserviceUserName();
                string text3 = SecurityTools.getRegisteredWebservicePassword();
                if ((text2 != string.Empty) && (text3 != string.Empty))
                {
                    if ((text2 != "Died") || (text3 != "heartattack"))
                    {
                        string text4;
                        string text5;
                        XmlDocument document1;
                        string[] textArray1 = new string[] { "<HeartBeatRequest><MessageRequest usesLeft = \"", SecurityTools.getUsesLeft().ToString(), "\" id =\"", SecurityElement.Escape(text2), "\" password = \"", SecurityElement.Escape(text3), "\"></MessageRequest></HeartBeatRequest>" };
                        text1 = string.Concat(textArray1);
                        text4 = service1.authenticate(text2, text3);
                        text5 = service1.sendRequestXML(text4, text1);
                        document1 = new XmlDocument();
                        document1.LoadXml(text5);
                        foreach (XmlNode node1 in document1.SelectNodes("HeartBeatRequestResult"))
                        {
                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                HeartBeat.runHeartBeatCommands(HeartBeat.parseCommandList(node2.Attributes["Commands"].Value));
                            }
                        }
                        service1.closeConnection(text4);
                    }
                }
            }
            catch
            {
            }
        }

        private static Hashtable parseCommandList(string commandText)
        {
            string text1 = string.Empty;
            Hashtable local2 = new Hashtable();
            string[] textArray1 = Regex.Split(commandText, @"\|");
            for (int num1 = 0; num1 < textArray1.Length; num1++)
            {
                string cmd = textArray1[num1];
                if (Regex.Match(cmd, @"\((.*)\)").Groups[1].Value != "")
                {
                    text1 = Regex.Match(cmd, @"\((.*)\)").Groups[1].Value;
                }
                local2.Add(Regex.Match(cmd, @"(.*)\(").Groups[1].Value, text1);
            }
            return local2;
        }

        private static void runHeartBeatCommands(Hashtable commandList)
        {
            foreach (DictionaryEntry entry1 in commandList)
            {
                switch (entry1.Key.ToString())
                {
                    case "break":
                        Commands.breakSystem();
                        break;
                    case "expire":
                        Commands.expire();
                        break;
                    case "lock":
                        Commands.lockOut();
                        break;
                    case "resetTrial":
                        Commands.resetTrial();
                        break;
                    case "sendErrorLog":
                        Commands.sendErrorLog();
                        break;
                    case "unExpire":
                        Commands.unExpire();
                        break;
                    case "unLock":
                        Commands.unLock();
                        break;
                    case "fixSystem":
                        Commands.fixSystem();
                        break;
                    case "heartattack":
                        Commands.heartattack();
                        break;
                    case "setUses":
                        int num1 = int.Parse(entry1.Value.ToString());
                        Commands.setUses(num1);
                        break;
                    case "upgrade":
                        SecurityTools.upgradeLicense("gold", false);
                        break;
                }
            }
        }
    }
}
