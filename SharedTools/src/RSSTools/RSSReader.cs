/*
 * Searches an RSS 1.0 document, whose root is an RDF element, for items whose title contains given
 * keywords, and downloads a feed into an XmlDocument for that search. The three searchFor
 * overloads share one walk: select the rdf:RDF element, visit its children named "item", test each
 * "title" child, and on a match add the text of every "link" child of that item to url and the
 * title text to title. getRssFeed supplies the document; when it fails it shows a message box and
 * still returns a document, and a search over one with no rdf:RDF node returns false. The class
 * holds no state.
 */
using System;

using System.Xml;
using System.IO;
using System.Net;
using System.Collections;
using Microsoft.Win32;

namespace SharedTools.RSSTools
{
    public static class RSSReader
    {
        /// <summary>
        /// Single-keyword search, case-insensitive because both sides are lowered. An empty keyword
        /// is contained in every title, so every item with a title matches; a null keyword throws
        /// NullReferenceException at the first title.
        /// </summary>
        public static bool searchFor(XmlDocument doc, string keyword, out ArrayList url, out ArrayList title)
        {
            bool result = false;

            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            // Only the rdf prefix is used by the XPath query below; items, titles and links are
            // then matched by their Name string, so an element written with a prefix, such as
            // "rss:item", would not match.
            manager.AddNamespace(string.Empty, @"http://purl.org/rss/1.0/");
            manager.AddNamespace(@"rdf", @"http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            url = new ArrayList();
            title = new ArrayList();

            foreach (XmlNode node in doc.SelectNodes("rdf:RDF", manager))
            {
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name == "item")
                    {
                        foreach (XmlNode child in item.ChildNodes)
                        {
                            if (child.Name == "title")
                            {
                                if (child.InnerText.ToLower().Contains(keyword.ToLower()))
                                {
                                    // The two lists are not index-aligned in every case: an item
                                    // with no link adds a title but no url, and an item with two
                                    // links adds two urls for one title. An item with two matching
                                    // title children adds its links twice.
                                    foreach (XmlNode sibling in item.ChildNodes)
                                    {
                                        if (sibling.Name == "link")
                                        {
                                            url.Add(sibling.InnerText);
                                        }
                                    }
                                    title.Add(child.InnerText);
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }

            // result is set only where a title is added, so the return value equals title.Count >
            // 0.
            if (result)
                return true;
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Every keyword must appear in the title (AND), and the first miss rejects the item. An
        /// empty keyword list never sets take, so nothing matches and the method returns false.
        /// </summary>
        public static bool searchFor(XmlDocument doc, ArrayList keyword, out ArrayList url, out ArrayList title)
        {
            bool result = false;

            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace(string.Empty, @"http://purl.org/rss/1.0/");
            manager.AddNamespace(@"rdf", @"http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            url = new ArrayList();
            title = new ArrayList();

            foreach (XmlNode node in doc.SelectNodes("rdf:RDF", manager))
            {
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name == "item")
                    {
                        foreach (XmlNode child in item.ChildNodes)
                        {
                            if (child.Name == "title")
                            {
                                // take restarts at false for each title, so a match on one item
                                // never carries into the next. For keywords "red" and "bike",
                                // title "Red Bike" passes both checks and is taken, while "Red
                                // car" fails on "bike" and breaks out with take false.
                                bool take = false;
                                // The foreach casts each element to string; a non-string element
                                // throws InvalidCastException and a null element throws
                                // NullReferenceException at ToLower.
                                foreach (string s in keyword)
                                {
                                    if (child.InnerText.ToLower().Contains(s.ToLower()))
                                    {
                                        take = true;
                                    }
                                    else
                                    {
                                        take = false;
                                        break;
                                    }
                                }
                                if (take)
                                {
                                    result = true;
                                    foreach (XmlNode sibling in item.ChildNodes)
                                    {
                                        if (sibling.Name == "link")
                                        {
                                            url.Add(sibling.InnerText);
                                        }
                                    }
                                    title.Add(child.InnerText);

                                }
                            }
                        }
                    }
                }
            }

            if (result)
                return true;
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Same keyword AND test as the overload above, plus tag filters. Each tag is read with its
        /// first and last characters stripped, for example "[red]" or "[&gt;100]". With an empty
        /// tags list a keyword match is enough; otherwise at least one tag must also pass, so tags
        /// combine as OR. A tag shorter than two characters throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool searchFor(XmlDocument doc, ArrayList keyword, out ArrayList url, out ArrayList title, ArrayList tags)
        {
            bool result = false;

            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace(string.Empty, @"http://purl.org/rss/1.0/");
            manager.AddNamespace(@"rdf", @"http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            url = new ArrayList();
            title = new ArrayList();

            foreach (XmlNode node in doc.SelectNodes("rdf:RDF", manager))
            {
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name == "item")
                    {
                        foreach (XmlNode child in item.ChildNodes)
                        {
                            if (child.Name == "title")
                            {
                                // Tag passes only ever set take to true; take returns to false
                                // only on a keyword miss. Every keyword sees the same title and
                                // tags, so each matching keyword repeats the same tag outcome: the
                                // item is taken when all keywords match and, with tags, at least
                                // one tag passes.
                                bool take = false;
                                foreach (string s in keyword)
                                {
                                    if (child.InnerText.ToLower().Contains(s.ToLower()))
                                    {
                                        if (tags.Count > 0)
                                        {
                                            foreach (string cond in tags)
                                            {
                                                // With "*", zero digits are allowed, so any tag
                                                // containing ">" takes this branch. The price is the
                                                // first "$digits" in the title. For example, title
                                                // "Bike $250" with tag "[>100]" gives 250 > 100, so
                                                // the item is taken. A title with no "$digits" has
                                                // no price and does not pass a price tag; int.Parse
                                                // throws FormatException when the tag has no digits
                                                // after ">".
                                                if (System.Text.RegularExpressions.Regex.Match(cond.Substring(1, cond.Length - 2), ">[0-9]*").Success)
                                                {
                                                    int pvalue;
                                                    int cvalue = int.Parse(System.Text.RegularExpressions.Regex.Match(cond, @">([0-9]*)").Groups[1].Value);
                                                    // Only the first "$" in the title counts: for "Was $
                                                    // now $250" the match stops at the bare "$", the
                                                    // group is empty, TryParse fails and the tag does
                                                    // not pass. The comparison is strict, so "$100"
                                                    // against "[>100]" fails.
                                                    if (int.TryParse(System.Text.RegularExpressions.Regex.Match(child.InnerText.ToLower(), @"\$([0-9]*)").Groups[1].Value, out pvalue) && pvalue > cvalue)
                                                    {
                                                        take = true;
                                                    }
                                                }
                                                else if (System.Text.RegularExpressions.Regex.Match(cond.Substring(1, cond.Length - 2), "<[0-9]*").Success)
                                                {
                                                    int pvalue;
                                                    // A tag reaches this branch only when it has "<" and
                                                    // no ">", since the ">" test runs first. For "[<50]"
                                                    // and title "Lamp $30", 30 < 50 passes; "$50" does
                                                    // not, as the test is strict.
                                                    int cvalue = int.Parse(System.Text.RegularExpressions.Regex.Match(cond, @"<([0-9]*)").Groups[1].Value);
                                                    if (int.TryParse(System.Text.RegularExpressions.Regex.Match(child.InnerText.ToLower(), @"\$([0-9]*)").Groups[1].Value, out pvalue) && pvalue < cvalue)
                                                    {
                                                        take = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Any other tag's inner text is used as a regular
                                                    // expression against the lowered title, so "[red]"
                                                    // matches "Red bike", while a pattern with capital
                                                    // letters matches no lowered title unless it turns
                                                    // on case-insensitive matching. An invalid pattern
                                                    // throws ArgumentException.
                                                    if (System.Text.RegularExpressions.Regex.Match(child.InnerText.ToLower(), cond.Substring(1, cond.Length - 2)).Success)
                                                    {
                                                        take = true;
                                                    }

                                                }
                                                         
                                            }
                                        }
                                        else
                                        {
                                            take = true;
                                        }

                                    }
                                    else
                                    {
                                        take = false;
                                        break;
                                    }
                                }
                                if (take)
                                {
                                    result = true;
                                    foreach (XmlNode sibling in item.ChildNodes)
                                    {
                                        if (sibling.Name == "link")
                                        {
                                            url.Add(sibling.InnerText);
                                        }
                                    }
                                    title.Add(child.InnerText);

                                }
                            }
                        }
                    }
                }
            }

            if (result)
                return true;
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any exception, from a malformed or non-HTTP address, a failed request or unparsable
        /// content, is caught here; the user sees a modal message box and the caller gets the
        /// document created below instead of an exception.
        /// </summary>
        public static XmlDocument getRssFeed(string rssURL)
        {
            XmlDocument result = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the feed
            // refers to.
            result.XmlResolver = null;
            try
            {
                string content;
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(Console.Out);

                xmlWriter.Formatting = System.Xml.Formatting.Indented;

                HttpWebRequest objRequest = (HttpWebRequest)HttpWebRequest.Create(rssURL);
                // The using blocks dispose reader, stream and response in reverse order even when
                // reading throws. The StreamReader detects encoding from a byte order mark and
                // otherwise reads UTF-8, without looking at the response's charset header.
                using (WebResponse objResponse = objRequest.GetResponse())
                using (Stream streamResponse = objResponse.GetResponseStream())
                using (StreamReader objReader = new StreamReader(streamResponse))
                {
                    content = objReader.ReadToEnd();
                }
                result.LoadXml(content);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Error retriving Web Site Are you connected to the net?");
            }
            return result;

        }



    }
}
