using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Quanotra.Messaging
{
	/// <summary>
	/// Keeps copies of the filters it is given, so changing a filter after Add does not affect the
	/// subscription.
	/// </summary>
	public class MessageSubscription : IEnumerable<MessageFilter>
	{
		public MessageSubscription()
		{
			this.filters = new List<MessageFilter> ();
		}
		public MessageSubscription(long lastSerialId)
			: this ()
		{
			this.lastSerialId = lastSerialId;
		}

		public IEnumerable<MessageFilter> Filters
		{
			get
			{
				return this.filters.ToArray ();
			}
		}

		/// <summary>
		/// Adds the specified filter to the subscription.
		/// </summary>
		/// <param name="filter">The filter.</param>
		public void Add(MessageFilter filter)
		{
			this.filters.Add (MessageFilter.GetCopy (filter));
		}

		/// <summary>
		/// Queries the message bus for items matching the filters defined in
		/// this subscription. The result will be in chronological (ascending)
		/// order, from the oldest.
		/// </summary>
		/// <param name="getter">The getter function.</param>
		/// <returns></returns>
		public IEnumerable<MessageHeader> Query(Func<IEnumerable<MessageFilter>, IEnumerable<MessageHeader>> getter)
		{
			// The array holds the same filter objects, so raising StartingSerialId below changes
			// the stored filters too.
			var filters = this.filters.ToArray ();

			foreach (var filter in filters)
			{
				// A filter that already starts above the last seen id keeps its own start.
				if (filter.StartingSerialId <= this.lastSerialId)
				{
					filter.StartingSerialId = this.lastSerialId + 1;
				}
			}

			foreach (var header in getter (filters))
			{
				// The highest id is recorded only after the caller takes each header; stopping
				// enumeration early means the rest are fetched again on the next query.
				yield return header;

				if (header.SerialId > this.lastSerialId)
				{
					this.lastSerialId = header.SerialId;
				}
			}
		}

		#region IEnumerable<MessageFilter> Members

		public IEnumerator<MessageFilter> GetEnumerator()
		{
			IEnumerable<MessageFilter> items = this.filters.ToArray ();
			return items.GetEnumerator ();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.filters.ToArray ().GetEnumerator ();
		}

		#endregion

		private readonly List<MessageFilter> filters;

		private long lastSerialId;
	}
}
