/*
 * Checks SeekComAuParser against one fixed results page, which every test shares as a constant.
 * Parse must read each field of a job article and skip the article whose title link is "#". Two
 * end checks must answer from markers in the markup: a closing script for a finished request, and
 * a "0 jobs found" heading for an empty search.
 */
using Xunit;

namespace SeekV1.Tests
{
    public class SeekComAuParserTests
    {
        /// <summary>
        /// Three articles: the middle one links to "#", and the last has only a title and an
        /// advertiser, to test the missing fields.
        /// </summary>
        private const string Page = @"<html><body>
<article class=""job"" data-job-id=""1"">
  <a class=""job-title"" href=""/job/1"">C# Developer</a>
  <em class=""advertiser-name"" data-bind=""text: advertiserName"">Acme Recruitment</em>
  <p data-bind=""html: shortDescription"">Build desktop tools.</p>
  <ul><li data-bind=""text: $data"">WPF</li><li data-bind=""text: $data"">Remote</li></ul>
  <div class=""classification"" data-bind=""text: classificationName"">Information &amp; Communication Technology</div>
  <span class=""listing-date"" data-bind=""text: publishedText()"">2d ago</span>
  <span class=""salary-range"" data-bind=""html: salaryRangeText"">$120k</span>
  <span class=""location"" data-bind=""text: locationName"">Sydney</span>
  <span class=""sublocation"" data-bind=""text: sublocationName"">CBD</span>
</article>
<article class=""job"" data-job-id=""0"">
  <a class=""job-title"" href=""#"">Premium placeholder</a>
</article>
<article class=""job"" data-job-id=""2"">
  <a class=""job-title"" href=""/job/2"">Tester</a>
  <em class=""advertiser-name"" data-bind=""text: advertiserName"">Beta Pty</em>
</article>
<script src=""/Scripts/searchSpa/serpExtra.js""></script>
</body></html>";

        [Fact]
        public void Parse_ReadsEveryFieldAndSkipsPlaceholderLinks()
        {
            var jobs = SeekComAuParser.Parse(Page);

            // Three articles minus the "#" placeholder leaves two jobs, kept in page order.
            Assert.Equal(2, jobs.Count);
            var job = jobs[0];
            Assert.Equal("/job/1", job.Link);
            Assert.Equal("C# Developer", job.Job);
            Assert.Equal("Acme Recruitment", job.Agency);
            Assert.Equal("Build desktop tools.", job.ShortDescription);
            Assert.Equal(new[] { "WPF", "Remote" }, job.Points);
            // The entity stays encoded, so Parse returns the markup text without decoding it.
            Assert.Equal("Information &amp; Communication Technology", job.Classification);
            Assert.Equal("2d ago", job.Date);
            Assert.Equal("$120k", job.Salary);
            Assert.Equal("Sydney", job.Location);
            Assert.Equal("CBD", job.SubLocation);
            Assert.Equal("/job/2", jobs[1].Link);
            Assert.Equal("Beta Pty", jobs[1].Agency);
            // The second article has no list items, so Points must be an empty collection, not
            // null.
            Assert.Empty(jobs[1].Points);
        }

        [Fact]
        public void IsEndOfRequest_AnswersFromTheClosingScript()
        {
            Assert.True(SeekComAuParser.IsEndOfRequest(Page));
            // Markup without the closing script counts as a request that has not yet ended.
            Assert.False(SeekComAuParser.IsEndOfRequest("<html><body>loading</body></html>"));
        }

        [Fact]
        public void IsEndOfSearch_AnswersFromTheNoJobsText()
        {
            Assert.True(SeekComAuParser.IsEndOfSearch("<h1>0 jobs found for cobol</h1>"));
            // The full page has results and no zero-jobs heading, so the search has not ended.
            Assert.False(SeekComAuParser.IsEndOfSearch(Page));
        }
    }
}
