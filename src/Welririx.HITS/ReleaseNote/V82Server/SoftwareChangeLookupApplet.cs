using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.HITS
{
    /// <summary>
    /// A modal search of the software changes, opened by ReleaseNoteApplet.SoftwareChangePopup.
    /// </summary>
    public class SoftwareChangeLookupApplet : SearchApplet
    {
        public Result InitView(bool modal)
        {
            return base.InitView(modal, true, PagePath + "/SoftwareChangeLookup.ascx", new DBOperativeCollection());
        }
    }
}
