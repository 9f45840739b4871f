namespace Welririx.HITS.CustomerService
{
	#region Using clauses
	using Welririx.Core;
	#endregion

	/// The link between a service request and a release note, as the applets use it.
	public interface IServReqRelNote
	{
		/// The release note.
		IReleaseNote ReleaseNoteKey { get; }
		/// The service request.
		HITSServiceRequest ServiceRequestNumber { get; }

		Result Load();
		Result AddReleaseNote();
		Result DeleteReleaseNote();
	}

	/// The service requests linked to a release note, as the applets use them.
	public interface IServReqRelNoteCollection
	{
		int ReleaseNoteKey { get; set; }

		Result Clear();
		Result Load();
	}
}
