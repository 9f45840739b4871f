namespace Welririx.HITS
{
	#region Using clauses
	using System;
	using Welririx.Core;
	using Welririx.Standard;
	#endregion

	/// A release note, as the applets use it.
	public interface IReleaseNote
	{
		int ReleaseNoteKey { get; set; }
		string ReleaseNoteType { get; }
		Employee ReleaseNoteBy { get; set; }
		DateTime EffectiveDate { get; set; }
		string NoteText { get; }
		Employee QAReviewedBy { get; }
		DateTime QAReviewedDateTime { get; set; }
		ReleaseNoteComponents ReleaseNoteComponents { get; }

		Result Create();
		Result LoadByKey();
		Result UpdateRN();
		Result CopyFrom(IReleaseNote source, bool copyKey = false);
	}

	/// A component of a release note, as the applets use it.
	public interface IReleaseNoteComponent
	{
		int ComponentKey { get; set; }

		Result CopyFrom(IReleaseNoteComponent source, bool copyKey = false);
	}
}
