// Stand-in for the COM interop assembly of Internet Explorer's HTML engine (mshtml), which no
// registry serves and which needs COM. It holds only the members that UserControl1 reads, so the
// program builds off Windows; on Windows the real interop assembly replaces it (see SeekV1.csproj).
namespace mshtml
{
    /// <summary>The document that the WebBrowser control hands out as its Document.</summary>
    public interface HTMLDocument
    {
        IHTMLElement documentElement { get; }
    }

    /// <summary>An element of the document.</summary>
    public interface IHTMLElement
    {
        string innerHTML { get; }
    }
}
