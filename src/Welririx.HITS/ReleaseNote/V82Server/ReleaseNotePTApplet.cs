/*
 * Sets up a search view that limits results to service requests whose FixedBy employee is the
 * signed-in user, and shows them with the ReleaseNotePT user control found under PagePath.
 * InitView builds the filter and hands it to SearchApplet, while the load and default-value
 * overrides only pass through to the base class.
 */
using Welririx.Standard;
using Welririx.HITS.CustomerService;
using Welririx.Security;
using Welririx.ListTools;
using Welririx.Resources;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Search;
using Welririx.Core.Data;

namespace Welririx.HITS
{
    public class ReleaseNotePTApplet : SearchApplet
    {
        private const string m_SERVREQ_RELNOTE = "ServReqRelNote";

		public ReleaseNotePTApplet() : base()
		{
        }

        public Result InitView( bool modal )
        {
            DBOperativeCollection wheres = new DBOperativeCollection();

            // Only show the current user

            wheres.Add( new IDOperativeByCommonID("HITS.CustomerService", "HITSServiceRequest.FixedBy.EmployeeID", Welririx.Core.Data.ComparisonOperator.EQUAL, VContext.CurrentUser.Employee.EmployeeID));
            // The filter list and the control path go to the base InitView together; what the true
            // argument selects is decided by SearchApplet.
            return base.InitView(modal, true, PagePath + "/ReleaseNotePT.ascx", wheres);
        }

        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            // The base outcome is combined into the Success start value with +=, so any extra load
            // steps added here should be combined the same way.
            result += base.InitialLoad();

            return result;
        }

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();

            return result;
        }           
    }
}
