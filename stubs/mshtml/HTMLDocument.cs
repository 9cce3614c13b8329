// Stand-in for the COM interop assembly mshtml (no registry serves it): only the type frmScore
// casts the browser's document to. It carries no members because frmScore reads none.
namespace mshtml
{
    public interface HTMLDocument
    {
    }
}
