/*
 * Stand-in for the remote web search SOAP service that Misc/GoogleAPI2.cs (GoogleSearchService)
 * calls; these machines cannot reach it. A small HttpListener endpoint on 127.0.0.1 that answers
 * the three RPC/encoded calls from a small local set of pages: doGoogleSearch finds the pages that
 * hold every word of the query, doSpellingSuggestion replaces each word the pages lack with the
 * nearest word they hold, doGetCachedPage returns a page's bytes. The answer is written with the
 * same SOAP mapping the client reads with. Start it, point GoogleSearchService.Url at Url.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using MelleLin.Misc;

namespace Stubs
{
    /// <summary>
    /// Searches only the pages in Pages, in dictionary order, where the remote service searches the
    /// web and ranks its hits. Each hit's snippet is the page's whole text, and summary and
    /// directoryTitle are empty.
    /// </summary>
    public class SearchService : IDisposable
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string EncNs = "http://schemas.xmlsoap.org/soap/encoding/";

        /// <summary>The local pages: address and HTML.</summary>
        public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
        public readonly string Url;
        readonly HttpListener _listener = new HttpListener();
        readonly Thread _thread;

        public SearchService()
        {
            Pages["http://school.local/courses.html"] = "<html><head><title>Courses</title></head><body>Mathematics, physics and chemistry courses for every class, with a teacher for each.</body></html>";
            Pages["http://school.local/teachers.html"] = "<html><head><title>Teachers</title></head><body>Our teacher team answers homework questions online every evening.</body></html>";
            Pages["http://school.local/timetable.html"] = "<html><head><title>Timetable</title></head><body>The course timetable of each classroom, week by week.</body></html>";
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/search/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception e) { ctx.Response.StatusCode = 500; Console.WriteLine(e); }
                ctx.Response.Close();
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            XmlDocument request = new XmlDocument();
            request.Load(ctx.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNs);
            XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (XmlNode arg in call.ChildNodes)
                if (arg is XmlElement) args[arg.LocalName] = arg.InnerText;

            object result;
            // Only q, start and maxResults are read. The key and the filter, restrict, safeSearch
            // and language arguments that the remote service takes are ignored, so a wrong key is
            // not refused here.
            if (call.LocalName == "doGoogleSearch")
                result = Search(args["q"], int.Parse(args["start"]), int.Parse(args["maxResults"]));
            else if (call.LocalName == "doSpellingSuggestion")
                result = Suggest(args["phrase"]);
            else if (call.LocalName == "doGetCachedPage")
                result = Pages.ContainsKey(args["url"]) ? Encoding.UTF8.GetBytes(Pages[args["url"]]) : new byte[0];
            else
                throw new InvalidOperationException("unknown call " + call.LocalName);

            MethodInfo method = typeof(GoogleSearchService).GetMethod(call.LocalName);
            XmlReflectionMember ret = new XmlReflectionMember();
            ret.MemberName = "return";
            ret.MemberType = method.ReturnType;
            ret.SoapAttributes = new SoapAttributes(method.ReturnTypeCustomAttributes);
            XmlMembersMapping mapping = new SoapReflectionImporter().ImportMembersMapping(call.LocalName + "Response", "urn:GoogleSearch", new XmlReflectionMember[] { ret }, true, true);
            XmlSerializer serializer = XmlSerializer.FromMappings(new XmlMapping[] { mapping })[0];

            MemoryStream body = new MemoryStream();
            XmlTextWriter w = new XmlTextWriter(body, new UTF8Encoding(false));
            w.WriteStartDocument();
            w.WriteStartElement("soap", "Envelope", SoapNs);
            w.WriteAttributeString("xmlns", "soapenc", null, EncNs);
            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            w.WriteStartElement("soap", "Body", SoapNs);
            w.WriteAttributeString("soap", "encodingStyle", SoapNs, EncNs);
            serializer.Serialize(w, new object[] { result });
            w.WriteEndElement();
            w.WriteEndElement();
            w.Flush();
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(body.GetBuffer(), 0, (int)body.Length);
        }

        static string Text(string html)
        {
            return Regex.Replace(html, "<[^>]*>", " ");
        }

        static string[] Words(string text)
        {
            return Regex.Split(text.ToLowerInvariant(), "[^a-z0-9]+");
        }

        GoogleSearchResult Search(string q, int start, int max)
        {
            DateTime began = DateTime.Now;
            string[] query = Words(q);
            List<GoogleSearchResultElement> found = new List<GoogleSearchResultElement>();
            foreach (KeyValuePair<string, string> page in Pages)
            {
                List<string> words = new List<string>(Words(Text(page.Value)));
                if (!Array.TrueForAll(query, delegate(string word) { return word == "" || words.Contains(word); }))
                    continue;
                GoogleSearchResultElement e = new GoogleSearchResultElement();
                e.URL = page.Key;
                e.hostName = new Uri(page.Key).Host;
                e.title = Regex.Match(page.Value, "<title>(.*?)</title>").Groups[1].Value;
                e.snippet = Regex.Replace(Text(Regex.Replace(page.Value, "<title>.*?</title>", "")), "\\s+", " ").Trim();
                e.summary = "";
                e.directoryTitle = "";
                e.cachedSize = page.Value.Length / 1024 + 1 + "k";
                found.Add(e);
            }
            GoogleSearchResult r = new GoogleSearchResult();
            r.searchQuery = q;
            r.estimatedTotalResultsCount = found.Count;
            // The total is the exact number of matching pages and estimateIsExact is always true,
            // while the remote service reports an estimate.
            r.estimateIsExact = true;
            r.startIndex = Math.Min(start, found.Count);
            r.resultElements = found.GetRange(r.startIndex, Math.Max(0, Math.Min(max, found.Count - r.startIndex))).ToArray();
            r.endIndex = r.startIndex + r.resultElements.Length;
            r.searchComments = "";
            r.searchTips = "";
            r.directoryCategories = new DirectoryCategory[0];
            r.searchTime = (DateTime.Now - began).TotalSeconds;
            return r;
        }

        /// <summary>
        /// Suggestions draw only on words in these pages, each within edit distance 2 of the typed
        /// word, not on the remote service's vocabulary.
        /// </summary>
        string Suggest(string phrase)
        {
            List<string> known = new List<string>();
            foreach (string html in Pages.Values)
                known.AddRange(Words(Text(html)));
            string[] words = phrase.Split(' ');
            bool changed = false;
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i].ToLowerInvariant(), best = null;
                if (word == "" || known.Contains(word)) continue;
                int bestDistance = 3;
                foreach (string k in known)
                {
                    int d = Distance(word, k);
                    if (d < bestDistance) { bestDistance = d; best = k; }
                }
                if (best != null) { words[i] = best; changed = true; }
            }
            return changed ? string.Join(" ", words) : null;
        }

        static int Distance(string a, string b)
        {
            int[,] d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) d[0, j] = j;
            for (int i = 1; i <= a.Length; i++)
                for (int j = 1; j <= b.Length; j++)
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
            return d[a.Length, b.Length];
        }
    }
}
