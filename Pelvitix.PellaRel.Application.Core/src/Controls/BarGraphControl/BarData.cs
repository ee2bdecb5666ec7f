using System;

namespace Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl
{
	/// <summary>
	/// One bar of the activity chart: grid slot, duration, day, and whether data exists. Plain
	/// mutable holder with no validation, so callers must keep values consistent.
	/// </summary>
	public class BarData
	{
		/// <summary>
		/// Gets or sets the Bar Position value.
		/// </summary>
		/// <value>
		/// Returns Mapped value of GridItemNumber.
		/// </value>
		private int mappedGridPosition;
		/// <summary>
		/// Duration of the activity, not a time of day, despite the ActivityData name.
		/// </summary>
		private TimeSpan barTimeSpan;
		private DateTime activityDate;
		private bool isDataExists;
		public int BarPosition
		{
			get
			{
				return this.mappedGridPosition;
			}
			set
			{
				this.mappedGridPosition = value;
			}
		}

		/// <summary>
		/// Gets or sets the ActivityData.
		/// </summary>
		/// <value>
		/// Returns Time of the activity.
		/// </value>
		public TimeSpan ActivityData
		{
			get
			{
				return this.barTimeSpan;
			}
			set
			{
				this.barTimeSpan = value;
			}
		}

		/// <summary>
		/// Gets or sets the Activity date value.
		/// </summary>
		/// <value>
		/// Returns the date of the activity.
		/// </value>
		public DateTime ActivityDate
		{
			get
			{
				return this.activityDate;
			}
			set
			{
				this.activityDate = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the Bar data is exists.
		/// </summary>
		/// <value>
		/// Returns true if data exists for the bar.
		/// </value>
		public bool IsDataExists
		{
			get
			{
				return this.isDataExists;
			}
			set
			{
				this.isDataExists = value;
			}
		}

		/// <summary>
		/// New bars default to having data, so an empty bar must have IsDataExists set to false
		/// explicitly.
		/// </summary>
		public BarData()
		{
			this.IsDataExists = true;
		}
	}

}
