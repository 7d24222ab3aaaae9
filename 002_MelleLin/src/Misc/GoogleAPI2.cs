/*
 * A SOAP RPC client proxy for a remote search web service, together with the classes its responses
 * deserialize into. Each of its three operations (a cached page, a spelling suggestion and a
 * search) has a blocking method and a Begin/End pair. The blocking method calls Invoke and casts
 * the first returned value. The Begin/End pair does the same work asynchronously through
 * BeginInvoke and EndInvoke. The Soap attributes fix the request and response namespaces and the
 * element names that the serializer maps onto these classes.
 */
using System;
using System.Web.Services;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Diagnostics;

namespace MelleLin.Misc
{
    [WebServiceBindingAttribute(Name="GoogleSearchBinding", Namespace="urn:GoogleSearch")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [SoapIncludeAttribute(typeof(MelleLin.Misc.GoogleSearchResultElement))]
    public class GoogleSearchService : SoapHttpClientProtocol
    {
        public GoogleSearchService()
        {
            // Requests go to this fixed endpoint unless Url is changed after construction.
            this.Url = "http://api.google.com/search/beta2";
        }

        [SoapRpcMethodAttribute("urn:GoogleSearchAction", RequestNamespace="urn:GoogleSearch", ResponseNamespace="urn:GoogleSearch")]
        [return: SoapElementAttribute("return", DataType="base64Binary")]
        public byte[] doGetCachedPage(string key, string url)
        {
            // The return element is declared base64Binary, so the serializer decodes it into a
            // byte array before the cast below.
            object[] results = this.Invoke("doGetCachedPage", new object[] {
                        key,
                        url});
            // The response carries a single return value, so it is at index 0.
            return ((byte[])(results[0]));
        }

        /// <summary>
        /// Starts the same call without blocking. Pass the returned IAsyncResult to
        /// EnddoGetCachedPage to get the bytes.
        /// </summary>
        public System.IAsyncResult BegindoGetCachedPage(string key, string url, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("doGetCachedPage", new object[] {
                        key,
                        url}, callback, asyncState);
        }

        public byte[] EnddoGetCachedPage(System.IAsyncResult asyncResult)
        {
            // EndInvoke waits for the call to complete if it has not finished yet, and rethrows
            // any fault the call produced.
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }

        [SoapRpcMethodAttribute("urn:GoogleSearchAction", RequestNamespace="urn:GoogleSearch", ResponseNamespace="urn:GoogleSearch")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string doSpellingSuggestion(string key, string phrase)
        {
            // Same pattern as doGetCachedPage, but here the return element is a plain string.
            object[] results = this.Invoke("doSpellingSuggestion", new object[] {
                        key,
                        phrase});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BegindoSpellingSuggestion(string key, string phrase, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("doSpellingSuggestion", new object[] {
                        key,
                        phrase}, callback, asyncState);
        }

        public string EnddoSpellingSuggestion(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [SoapRpcMethodAttribute("urn:GoogleSearchAction", RequestNamespace="urn:GoogleSearch", ResponseNamespace="urn:GoogleSearch")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public GoogleSearchResult doGoogleSearch(string key, string q, int start, int maxResults, bool filter, string restrict, bool safeSearch, string lr, string ie, string oe)
        {
            // The order of this array must match the method's parameter order, because the proxy
            // pairs each value with the declared parameter in the same position.
            object[] results = this.Invoke("doGoogleSearch", new object[] {
                        key,
                        q,
                        start,
                        maxResults,
                        filter,
                        restrict,
                        safeSearch,
                        lr,
                        ie,
                        oe});
            return ((GoogleSearchResult)(results[0]));
        }

        public System.IAsyncResult BegindoGoogleSearch(string key, string q, int start, int maxResults, bool filter, string restrict, bool safeSearch, string lr, string ie, string oe, System.AsyncCallback callback, object asyncState)
        {
            // Keep this argument order identical to the synchronous method's array, or the
            // asynchronous request will send the values under the wrong parameters.
            return this.BeginInvoke("doGoogleSearch", new object[] {
                        key,
                        q,
                        start,
                        maxResults,
                        filter,
                        restrict,
                        safeSearch,
                        lr,
                        ie,
                        oe}, callback, asyncState);
        }

        public GoogleSearchResult EnddoGoogleSearch(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((GoogleSearchResult)(results[0]));
        }
    }

    /// <summary>
    /// Each field name maps directly to the element of the same name in the response, so renaming a
    /// field stops that value from being filled in.
    /// </summary>
    [SoapTypeAttribute("GoogleSearchResult", "urn:GoogleSearch")]
    public class GoogleSearchResult
    {
        public bool documentFiltering;
        
        public string searchComments;
        
        public int estimatedTotalResultsCount;
        
        public bool estimateIsExact;
        
        public GoogleSearchResultElement[] resultElements;
        
        public string searchQuery;
        
        public int startIndex;
        
        public int endIndex;
        
        public string searchTips;
        
        public DirectoryCategory[] directoryCategories;
        
        public double searchTime;
    }

    /// <summary>
    /// The proxy registers this type with SoapInclude so the serializer can recognise it when it
    /// appears inside resultElements.
    /// </summary>
    [SoapTypeAttribute("ResultElement", "urn:GoogleSearch")]
    public class GoogleSearchResultElement
    {
        public string summary;
        
        public string URL;
        
        public string snippet;
        
        public string title;
        
        public string cachedSize;
        
        public bool relatedInformationPresent;
        
        public string hostName;
        
        public DirectoryCategory directoryCategory;
        
        public string directoryTitle;
    }

    /// <summary>
    /// Used both in the result's category array and on each individual result element.
    /// </summary>
    [SoapTypeAttribute("DirectoryCategory", "urn:GoogleSearch")]
    public class DirectoryCategory
    {
        public string fullViewableName;
        
        public string specialEncoding;
    }
}
