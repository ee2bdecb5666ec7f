namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharing.Model;
    using Pelvitix.PellaRel.Infrastructure.Utilities.Collections;

    /// <summary>
    /// Represents a grouping for Activity Week Summary Data.
    /// </summary>
    public class ActiveMovementDailyTotalViewModel : ObservableRangeCollection<ActiveMovementModel>
    {
        private readonly ObservableCollection<ActiveMovementModel> allDailyData = new ObservableRangeCollection<ActiveMovementModel>();
        private readonly string AutomationId;

        private string dailyTotalGroupName;
        private bool expanded;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveMovementDailyTotalViewModel"/> class.
        /// </summary>
        /// <param name="name">Title for the grouping.</param>
        /// <param name="dailyDetails">Optional list of details to place within the grouping</param>
        /// <param name="expanded">False by default; indicates whether the details should be shown or hidden by default.</param>
        /// <param name="automationIdBeginsWith">For Accessibility.</param>
        public ActiveMovementDailyTotalViewModel(string name, List<ActiveMovementModel> dailyDetails, string automationIdBeginsWith, bool expanded = false)
        {
            this.DailyTotalGroupName = name;
            this.expanded = expanded;
            this.AutomationId = automationIdBeginsWith;

            if (dailyDetails != null)
            {
                foreach (ActiveMovementModel item in dailyDetails)
                {
                    item.AutomationIdGroup = this.AutomationId;
                    this.allDailyData.Add(item);

                    if (expanded)
                    {
                        this.Add(item);
                    }
                }
            }

            if (!this.allDailyData.Any())
            {
                this.expanded = true;
            }
        }

        /// <summary>
        /// Gets or sets the day on which the data was recorded.
        /// </summary>
        public string DailyTotalGroupName
        {
            get => this.dailyTotalGroupName;

            set
            {
                this.dailyTotalGroupName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(AppResources.StringApostraphieMyVitalsWeeksHistory));
            }
        }

        /// <summary>
        /// Gets or sets a value used to specify if the ViewModel is currently expanded showing the Details.
        /// </summary>
        public bool Expanded
        {
            get => this.expanded;

            set
            {
                if (!this.allDailyData.Any())
                {
                    return;
                }

                if (this.expanded == value)
                {
                    return;
                }

                this.expanded = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(AppResources.StringMyVitalsWeekDataExpand));

                if (this.expanded)
                {
                    this.AddRange(this.allDailyData, NotifyCollectionChangedAction.Add);
                }
                else
                {
                    this.Clear();
                }
            }
        }

        /// <summary>
        /// Gets HeaderAutomationId for the activity day.
        /// </summary>
        public string HeaderAutomationId => this.AutomationId + AppResources.TextAutomationHeaderAutomationId;

        /// <summary>
        /// Gets GroupButtonAutomationId for the activity day.
        /// </summary>
        public string GroupButtonAutomationId => this.AutomationId + AppResources.TextAutomationGroupButtonAutomationId;

        /// <summary>
        /// Gets ExpandImageAutomationId for the activity day.
        /// </summary>
        public string ExpandImageAutomationId => this.AutomationId + AppResources.TextAutomationExpandImageAutomationId;

        /// <summary>
        /// Gets CollapseImageAutomationId for the activity day.
        /// </summary>
        public string CollapseImageAutomationId => this.AutomationId + AppResources.TextAutomationCollapseImageAutomationId;
    }
}
