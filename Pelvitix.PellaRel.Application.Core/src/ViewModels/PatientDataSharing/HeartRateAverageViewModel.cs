namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
    using Pelvitix.PellaRel.Infrastructure.Utilities.Collections;

    /// <summary>
    /// Live data average view model
    /// </summary>
    /// <seealso cref="Pelvitix.PellaRel.Infrastructure.Utilities.Collections.ObservableRangeCollection{Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl.GraphPointInfo}" />
    public class HeartRateAverageViewModel : ObservableRangeCollection<GraphPointInfo>
    {
        #region Private Members

        private readonly ObservableRangeCollection<GraphPointInfo> groupItems;
        private string averageGroupName;
        private bool expanded;
        private readonly string automationIdBeginsWith;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartRateAverageViewModel" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="averages">The averages.</param>
        /// <param name="expanded">if set to <c>true</c> [expanded].</param>
        /// <param name="automationIdBeginsWith">AutomationIDs demand unique strings on the given platform, so they must start with the same thing to be in the same group</param>
        public HeartRateAverageViewModel(string name, List<GraphPointInfo> averages, string automationIdBeginsWith, bool expanded = false)
        {
            this.groupItems = new ObservableRangeCollection<GraphPointInfo>();
            this.AverageGroupName = name;
            this.expanded = expanded;
            this.automationIdBeginsWith = automationIdBeginsWith;
            if (averages != null)
            {
                foreach (var average in averages)
                {
                    average.AutomationIdGroup = automationIdBeginsWith;
                    this.groupItems.Add(average);

                    if (this.Expanded)
                    {
                        this.Add(average);
                    }
                }
            }

            if (!this.groupItems.Any())
            {
                // If the group is empty, it must be expanded by default otherwise it won't really show up
                this.expanded = true;
            }
        }

        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets or sets the name of the average group.
        /// </summary>
        /// <value>
        /// The name of the average group.
        /// </value>
        public string AverageGroupName
        {
            get
            {
                return this.averageGroupName;
            }

            set
            {
                this.averageGroupName = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("AverageGroupName"));
            }
        }

        /// <summary>
        /// Gets the group items.
        /// </summary>
        /// <value>
        /// The group items.
        /// </value>
        public System.Collections.ObjectModel.ObservableCollection<GraphPointInfo> GroupItems
        {
            get
            {
                return this.groupItems;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="HeartRateAverageViewModel" /> is expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if expanded; otherwise, <c>false</c>.
        /// </value>
        public bool Expanded
        {
            get
            {
                return this.expanded;
            }

            set
            {
                if (!this.groupItems.Any())
                {
                    // The expanded state of an empty group can't be changed
                    return;
                }

                if (this.expanded != value)
                {
                    this.expanded = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Expanded"));

                    // This will insert the items into the combined source list that the list-view will use under the hood.
                    // We can't just replace items on the list-view's item source because it will get confused about collapsed state.
                    // We also can't just keep one big list and cut down on the part that's displayed because
                    // the list-view doesn't know anything about collapsed groups so it doesn't know how many
                    // pages it reserved or how where a lot of the list items start or end or anything.
                    // We also can't set the IsLooping property to true, because although Android would work with this approach
                    // WP doesn't seem to pick up on when we remove/add items and ends up crashing on Remove.
                    if (this.expanded)
                    {
                        this.AddRange(this.groupItems);
                    }
                    else
                    {
                        this.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the header automation id.
        /// </summary>
        /// <value>
        /// The header automation id.
        /// </value>
        public string HeaderAutomationId
        {
            get
            {
                return this.automationIdBeginsWith + "HeaderLabel";
            }
        }

        /// <summary>
        /// Gets the group button automation id.
        /// </summary>
        /// <value>
        /// The group button automation id.
        /// </value>
        public string GroupButtonAutomationId
        {
            get
            {
                return this.automationIdBeginsWith + "GroupButton";
            }
        }

        /// <summary>
        /// Gets the expand image automation id.
        /// </summary>
        /// <value>
        /// The expand image automation id.
        /// </value>
        public string ExpandImageAutomationId
        {
            get
            {
                return this.automationIdBeginsWith + "ExpandImage";
            }
        }

        /// <summary>
        /// Gets the collapse image automation id.
        /// </summary>
        /// <value>
        /// The collapse image automation id.
        /// </value>
        public string CollapseImageAutomationId
        {
            get
            {
                return this.automationIdBeginsWith + "CollapseImage";
            }
        }

        #endregion Public Members
    }
}
