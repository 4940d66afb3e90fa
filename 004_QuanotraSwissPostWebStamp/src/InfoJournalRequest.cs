/*
 * Builds the info-journal request. Output and source are always sent, while the From and To dates
 * are added only when their setters have run, tracked by one flag per date.
 */
using System;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
	public class InfoJournalRequest
	{
		public InfoJournalOutput Output { get; set; }

		public InfoJournalSource Source { get; set; }

		public DateTime From
		{
			get { return this.from; }
			set
			{
				this.from = value;
				this.fromSpecified = true;
			}
		}
		bool fromSpecified;
		DateTime from;

		public DateTime To
		{
			get { return this.to; }
			set
			{
				this.to = value;
				this.toSpecified = true;
			}
		}
		bool toSpecified;
		DateTime to;

		public SwissPostWebStamp.get_info_journal_request ToServiceInfoJournal()
		{
			var request = new SwissPostWebStamp.get_info_journal_request
			{
				output = this.Output.ToServiceOutput(),
				outputSpecified = true,
				source = this.Source.ToServiceSource(),
				sourceSpecified = true
			};

			// A date that was never assigned stays out of the request instead of going out as
			// DateTime.MinValue.
			if (this.fromSpecified)
			{
				request.from = this.From;
				request.fromSpecified = true;
			}
			if (this.toSpecified)
			{
				request.to = this.To;
				request.toSpecified = true;
			}

			return request;
		}
	}
}
