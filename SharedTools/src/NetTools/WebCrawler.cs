/*
 * Crawls pages from a base URL and raises gotPage for each newly found link. startCrawl takes the
 * front link of linksToCrawl, fetches it, extracts its URLs and passes them to processList, which
 * queues and fetches unseen ones, then moves the front link into crawledLinks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SharedTools.StringTools;

namespace SharedTools.NetTools
{
    public class WebCrawler
    {
        private string baseurl = string.Empty;
        private string agent = string.Empty;
        private ArrayList linksToCrawl = new ArrayList();
        private ArrayList crawledLinks = new ArrayList();
        public WebCrawler(string baseURL, string Agent)
        {
            baseurl = baseURL;
            agent = Agent;
            linksToCrawl.Add(baseurl);
        }

        /// <summary>
        /// Clearing both lists first makes a reload start again from the base URL; the crawl then
        /// runs on its own thread.
        /// </summary>
        private void Crawler_Load(object sender, EventArgs e)
        {
            crawledLinks.Clear();
            linksToCrawl.Clear();
            linksToCrawl.Add(baseurl);
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(this.startCrawl));
            t.Start();
        }

        private void getCrawled()
        {
        }

        public void startCrawl()
        {

            // The body runs before the count is checked, so at least one link must be queued on
            // entry, which the constructor ensures.
            do
            {
                ArrayList el = new ArrayList();
                if (!crawledLinks.Contains(linksToCrawl[0].ToString()))
                {
                    el = TextTools.extractURLs(WebTools.requestPage(linksToCrawl[0].ToString()));
                    processList(el, linksToCrawl[0].ToString());
                }
                else
                {
                    linksToCrawl.RemoveAt(0);
                }
            } while (linksToCrawl.Count > 0) ;
        }

        private void processList(ArrayList list, string baseLink)
        {
            ArrayList addedToTop= new ArrayList();
            foreach (string l in list)
            {
                // Only links in neither list are queued and fetched, so within one crawl each URL
                // raises gotPage from here once.
                if (!crawledLinks.Contains(l))
                    if (!linksToCrawl.Contains(l))
                    {
                        linksToCrawl.Add(l);
                        addedToTop.Add(l);
                        onGotPage(WebTools.requestPage(l), l);
                    }
            }
            // Remove drops the first match, the front entry startCrawl passed in, before it is
            // marked crawled.
            linksToCrawl.Remove(baseLink);
            crawledLinks.Add(baseLink);
        }

        public delegate void gotPageCallBack(Hashtable pageData);
        public event gotPageCallBack gotPage;

        /// <summary>
        /// Wraps one page in a table keyed by its URL, e.g. {url: page}, and raises gotPage with it.
        /// </summary>
        public Hashtable onGotPage(string page, string url)
        {
            Hashtable pageItems = new Hashtable();
            pageItems.Add(url, page);
            if (gotPage != null)
                gotPage(pageItems);
            return pageItems;
        }
    }
}
