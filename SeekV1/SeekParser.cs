/*
 * Extracts job listings from the HTML of a seek.com.au search results page using regular
 * expressions. Parse first cuts the page into article elements that carry a data-job-id attribute.
 * It then runs one field pattern per property against each article and fills a SeekComAuJob. Get
 * returns the first capture group of one match and GetList that group of every match, while the
 * two Is checks test the page for marker text. A field whose pattern finds nothing comes back as
 * an empty string, not null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SeekV1
{
    /// <summary>
    /// One parsed listing; each string property holds the raw inner HTML text captured from the
    /// page, and Points holds the bullet items in page order.
    /// </summary>
    public class SeekComAuJob
    {
        public string Link { get; set; }
        public string Job { get; set; }
        public string Agency { get; set; }
        public string ShortDescription { get; set; }
        public List<string> Points { get; set; }
        public string Classification { get; set; }
        public string Date { get; set; }
        public string Salary { get; set; }
        public string Location { get; set; }
        public string SubLocation { get; set; }
    }

    public class SeekComAuParser
    {
        /// <summary>
        /// The m and s options let the lazy .*? run across newlines, so a whole multi-line article
        /// matches; the field patterns below lack the s option, so each field's markup must lie on
        /// one line to match.
        /// </summary>
        private const string articlePattern = @"(?ms-)\<article.*?data-job-id.*?\>(?<content>.*?)\<\/article\>";
        /// <summary>
        /// Each field pattern has exactly one capture group, which is why Get and GetList can read
        /// it as group 1.
        /// </summary>
        private const string linkPattern = "job-title\\\".*?href\\=\\\"(?<link>.*?)\\\".*?\\>";
        private const string jobPattern = "job-title\\\".*?\\>(?<job>.*?)\\<\\/a\\>";
        private const string agencyPattern = "\\<em\\sclass\\=\\\"advertiser\\-name\\\"\\sdata\\-bind\\=\\\"text\\:\\sadvertiserName\\\"\\>(?<agency>.*?)\\<\\/em\\>";
        private const string shortDescriptionPattern = "data\\-bind\\=\\\"html\\:\\sshortDescription\\\"\\>(?<shortDescription>.*?)\\<\\/p\\>";
        private const string pointsPattern = "\\<li\\sdata\\-bind\\=\\\"text\\:\\s\\$data\\\"\\>(?<points>.*?)\\<\\/li\\>";
        private const string classificationPattern = "\\<div\\sclass\\=\\\"classification\\\"\\sdata\\-bind\\=\\\"text\\:\\sclassificationName\\\"\\>(?<classification>.*?)\\<\\/div\\>";
        private const string datePattern = "\\<span\\sclass\\=\\\"listing\\-date\\\"\\sdata\\-bind\\=\\\"text\\:\\spublishedText\\(\\)\\\"\\>(?<date>.*?)\\<\\/span\\>";
        private const string salaryPattern = "\\<span\\sclass\\=\\\"salary\\-range\\\"\\sdata\\-bind\\=\\\"html\\:\\ssalaryRangeText\\\"\\>(?<salary>.*?)\\<\\/span\\>";
        private const string locationPattern = "\\<span\\sclass\\=\\\"location\\\"\\sdata\\-bind\\=\\\"text\\:\\slocationName\\\"\\>(?<location>.*?)\\<\\/span\\>";
        private const string subLocationPattern = "\\<span\\sclass\\=\\\"sublocation\\\"\\sdata\\-bind\\=\\\"text\\:\\ssublocationName\\\"\\>(?<sublocation>.*?)\\<\\/span\\>";
        /// <summary>
        /// Matches this script path; the navigation handler uses a page's jobs only once this
        /// marker is found.
        /// </summary>
        private const string endOfRequestPattern = @"(?<endOfRequest>\/Scripts\/searchSpa\/serpExtra\.js)";
        private const string endofSearchPattern = @"(?<endofSearch>0\sjobs\sfound\sfor)";

        /// <summary>
        /// Compiles the pattern on each call and returns group 1 of the first match; with no match
        /// the value is an empty string.
        /// </summary>
        public static string Get(string text,string pattern)
        {
            Regex rx = new Regex(pattern);
            Match m = rx.Match(text);
            return m.Groups[1].Value;
        }
        
        /// <summary>
        /// Works like Get but over every match, so a field repeated in one article, such as the
        /// list items, yields one string each in order; no matches give an empty list.
        /// </summary>
        public static List<string> GetList(string text, string pattern)
        {
            Regex rx = new Regex(pattern);
            return rx.Matches(text).Cast<Match>().Select(match=>match.Groups[1].Value).ToList();
        }

        /// <summary>
        /// Returns jobs in page order; each article is searched on its own, so a field is only
        /// taken from inside the article it belongs to.
        /// </summary>
        public static List<SeekComAuJob> Parse(string text)
        {
            var list = new List<SeekComAuJob>();
            Regex rx = new Regex(articlePattern);
            MatchCollection rxCollection = rx.Matches(text);

            foreach (Match match in rxCollection)
            {
                // Takes the full match, article tags included, rather than the content group.
                string content = match.Value;

                string link = Get(content, linkPattern);
                // Articles with no link or with a bare '#' link are dropped, so the result can
                // hold fewer jobs than there were articles.
                if (string.IsNullOrWhiteSpace(link) || link.Equals("#")) continue;

                string job = Get(content, jobPattern);
                string agency = Get(content, agencyPattern);
                string shortDescription = Get(content, shortDescriptionPattern);
                var points = GetList(content, pointsPattern);
                
                string classification = Get(content, classificationPattern);
                string date = Get(content, datePattern);
                string salary = Get(content, salaryPattern);
                string location = Get(content, locationPattern);
                string sublocation = Get(content, subLocationPattern);

                list.Add(new SeekComAuJob() { Link = link, 
                    Job = job, 
                    Agency = agency, 
                    ShortDescription = shortDescription, 
                    Points = points, 
                    Classification = classification,
                    Date = date,
                    Salary = salary,
                    Location = location,
                    SubLocation = sublocation
                });
            }
            return list;
        }
        public static bool IsEndOfRequest(string text)
        {
            // Get returns empty when the marker is absent, so a non-blank result means the script
            // path was found.
            return !string.IsNullOrWhiteSpace(Get(text,endOfRequestPattern));
        }
        public static bool IsEndOfSearch(string text)
        {
            return !string.IsNullOrWhiteSpace(Get(text,endofSearchPattern));
        }
    }
}
