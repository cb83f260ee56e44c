/*
 * Drives paged scraping of seek.com.au job searches in one browser and shows the collected jobs as
 * an HTML table in a second browser. LoadControls stores the query, page limit and filter, then
 * loads page 1. Each Navigated event on the search browser parses the loaded DOM with
 * SeekComAuParser, adds the jobs to a running list and requests the next page. This goes on until
 * the page limit is passed or a page yields no jobs. EndOfSearch then applies the agency filter
 * using the newline-separated lists in MainWindowContext, and Display renders the result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using mshtml;

namespace SeekV1
{
    public partial class UserControl1 : UserControl
    {
        private string _nameValues;
        /// <summary>
        /// Highest page number to load; LoadControls overwrites it, and it is set to -1 once an
        /// empty page is seen so the page check in the handler fails from then on.
        /// </summary>
        private int _pageLimit = 1;
        /// <summary>
        /// Number of the next page to request; it is advanced right after each request, so in the
        /// handler it already points one past the page just parsed.
        /// </summary>
        private int _currentPage = 1;
        private FilterType _filter;
        /// <summary>
        /// Jobs from every page parsed so far, in load order; EndOfSearch and the interim displays
        /// read from it.
        /// </summary>
        private readonly List<SeekComAuJob> _allPageList = new List<SeekComAuJob>();

        public List<SeekComAuJob> FinalList = new List<SeekComAuJob>();

        public UserControl1()
        {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Starts the search by hooking the Navigated handler, silencing script errors in both
        /// browsers and requesting page 1, which leaves _currentPage at 2. With pageLimit 3, pages
        /// 1 to 3 are loaded: after page 3 the counter is 4, which exceeds the limit and ends the
        /// search.
        /// </summary>
        public void LoadControls(string nameValues, int pageLimit = 10,FilterType filter = FilterType.NoFilter)
        {
            SeekWebBroswer.Navigated += new NavigatedEventHandler(ParseWebBroswer_Navigated);
            HideScriptErrors(SeekWebBroswer, true);
            HideScriptErrors(DisplayWebBroswer, true);
            _pageLimit = pageLimit;
            _nameValues = nameValues;
            _filter = filter;

            NavigateTo(_nameValues, _currentPage);
            _currentPage++;
        }

        private void NavigateTo(string nameValues,int pageNumber)
        {
            // For nameValues "keywords=x" and page 2 the query after the JobSearch path becomes
            // "page=2&keywords=x"; page 1 leaves out the page parameter.
            string pageString =string.Concat("page=", pageNumber, "&");
            string url;
            if (pageNumber > 1)
            {
                url = "http://www.seek.com.au/JobSearch?" + pageString + nameValues;
            }
            else
            {
                url = "http://www.seek.com.au/JobSearch?" + nameValues;
            }

            UrlTextBox.Text = url;
            SeekWebBroswer.Navigate(url);
        }

        protected void ParseWebBroswer_Navigated(object sender, NavigationEventArgs e)
        {
            // Parses the inner HTML of the document's root element as the browser's DOM holds it
            // after navigation.
            HTMLDocument document = (HTMLDocument)SeekWebBroswer.Document;
            string text = document.documentElement.innerHTML;

            var parseList = SeekComAuParser.Parse(text);

            bool isEndOfRequest = SeekComAuParser.IsEndOfRequest(text);

            // Pages without the end-of-request marker are ignored: nothing is added and no further
            // page is requested from here.
            if (isEndOfRequest)
            {
                // A finished page with no parseable jobs ends the search at once, showing whatever
                // the earlier pages gathered.
                if (parseList.Count <= 0)
                {
                    EndOfSearch();
                    _pageLimit = -1;
                    return;
                }
                
                _allPageList.AddRange(parseList);

                // Shows the jobs gathered so far, unfiltered, before loading the next page, so the
                // table grows while paging continues; the filter only applies in EndOfSearch.
                if (_currentPage <= _pageLimit)
                {
                    Display(_allPageList);
                    NavigateTo(_nameValues, _currentPage);
                    _currentPage++;
                }
                else
                {
                    EndOfSearch();
                }
            }
        }

        /// <summary>
        /// Renders _allPageList through the chosen filter. Agency names are compared after
        /// lower-casing and trimming both sides, and each list string is split on
        /// Environment.NewLine with empty entries removed. With a bad list holding "Agency A", a
        /// job from " AGENCY A " is dropped. An empty bad list keeps every job, while an empty
        /// favourite list keeps none.
        /// </summary>
        public void EndOfSearch()
        {
            if (_filter == FilterType.NoFilter)
            {
                Display(_allPageList);
            }
            else if (_filter == FilterType.BadListFilter)
            {
                var newList = new List<SeekComAuJob>();
                foreach (var job in _allPageList)
                {
                    bool isMatch = false;
                    foreach (var badAgency in MainWindowContext.BadListString.Split(new string[] { Environment.NewLine },StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (job.Agency.ToLower().Trim() == badAgency.ToLower().Trim())
                        {
                            isMatch = true;
                            break;
                        }
                    }

                    if (!isMatch)
                    {
                        newList.Add(job);
                    }
                }

                Display(newList);
            }
            else if (_filter == FilterType.FavoriateFilter)
            {
                var newList = new List<SeekComAuJob>();
                foreach (var job in _allPageList)
                {
                    bool isMatch = false;
                    foreach (var agency in MainWindowContext.FavoriteListString.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (job.Agency.ToLower().Trim() == agency.ToLower().Trim())
                        {
                            isMatch = true;
                            break;
                        }
                    }

                    // Unlike the bad-list branch, this branch keeps only the matching jobs.
                    if (isMatch)
                    {
                         newList.Add(job);
                    }
                }
                Display(newList);
            }
        }

        public void Display(List<SeekComAuJob> list)
        {
            // The (0016) in the leading comment is the length of the URL after it, 16 characters.
            // DataTables is set to show 999 rows per page, and $TH$ and $TR$ are placeholders
            // replaced below.
            string htmlTemplate = @"<!-- saved from url=(0016)http://localhost -->

<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01//EN"" ""http://www.w3.org/TR/html4/strict.dtd"">
<html>
    <head>
        <meta http-equiv=""content-type"" content=""text/html; charset=utf-8"" />
        <title>DataTables example</title>
        <link rel=""stylesheet"" type=""text/css"" href=""http://ajax.aspnetcdn.com/ajax/jquery.dataTables/1.9.1/css/jquery.dataTables.css"">
        <script type=""text/javascript"" charset=""utf8"" src=""http://ajax.aspnetcdn.com/ajax/jQuery/jquery-1.7.1.min.js""></script>
        <script type=""text/javascript"" charset=""utf8"" src=""http://ajax.aspnetcdn.com/ajax/jquery.dataTables/1.9.1/jquery.dataTables.min.js""></script>
        <script type=""text/javascript"" charset=""utf8"">
            $(document).ready(function(){
              $('#example').dataTable({'iDisplayLength': 999});
            });
        </script>
    </head>
    <body>
        <div class=""container"">
            
<table cellpadding=""0"" cellspacing=""0"" border=""0"" class=""dataTable"" id=""example"">
    <thead>
        $TH$
    </thead>
    <tbody>
      $TR$
    </tbody>
</table>
        </div>
    </body>
</html>
";
            
            string th = @"
            <tr>
                <th>Date</th>
                <th>Job</th>
                <th>Agency</th>
                <th>Short Description</th>
                <th>Highlight</th>
                <th>Salary</th>
                <th>Location</th>
                <th>Area</th>
        </tr>";
            htmlTemplate = htmlTemplate.Replace("$TH$",th);
            
            string tds = string.Empty;
            foreach (SeekComAuJob job in list)
            {
                string highlight = "<ol>";
                // Points become an ordered list; with no points the cell holds an empty ol
                // element.
                foreach (string point in job.Points)
                {
                    highlight += "<li>" + point + "</li>";
                }
                highlight += "</ol>";

                tds += "<tr>";
                tds += "<td>" + job.Date.Trim() + "</td>";
                // The site host is prefixed to the captured link, and the classification becomes
                // the link's tooltip; only these single-quoted attribute values are quote-encoded,
                // while the other fields go in as the raw HTML the parser captured.
                tds += "<td><a href='http://www.seek.com.au" + EncodeAttributeQuotes(job.Link.Trim()) + "' title='" + EncodeAttributeQuotes(job.Classification.Trim()) + "' target='_blank'>" + job.Job.Trim() + "</a></td>";
                tds += "<td>" + job.Agency.Trim() + "</td>";
                tds += "<td>" + job.ShortDescription.Trim() + "</td>";
                tds += "<td>" + highlight + "</td>";
                tds += "<td>" + job.Salary.Trim() + "</td>";
                tds += "<td>" + job.Location.Trim() + "</td>";
                tds += "<td>" + job.SubLocation.Trim() + "</td>";
                tds += "</tr>";
            }
            htmlTemplate = htmlTemplate.Replace("$TR$",tds);
            // Loads the built page as a string into the display browser, replacing what it showed
            // before.
            DisplayWebBroswer.NavigateToString(htmlTemplate);
        }

        /// <summary>
        /// Turns single and double quotes into entities so the value cannot close the single-quoted
        /// attribute it is placed in.
        /// </summary>
        private static string EncodeAttributeQuotes(string value)
        {
            return value.Replace("'", "&#39;").Replace("\"", "&quot;");
        }
         /// <summary>
         /// Sets the Silent property on the underlying COM browser, reached by reflection through
         /// WPF WebBrowser's private _axIWebBrowser2 field; if the field or its value is null, it
         /// returns without change.
         /// </summary>
         public void HideScriptErrors(WebBrowser wb, bool hide)
        {
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null) return;

            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null) return;

            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { hide });
        }

        private void ShowButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the browser's layout space, unlike Collapsed.
            DisplayWebBroswer.Visibility = DisplayWebBroswer.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }

        private void UrlTextBox_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            UrlTextBox.SelectAll();
        }

        /// <summary>
        /// Selects which agency filter EndOfSearch applies.
        /// </summary>
        public enum FilterType
        {
            NoFilter,
            BadListFilter,
            FavoriateFilter
        }
    }
}
