using System;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
/// <summary>
/// Using this class to store/change data from outside for linear graph points.
/// </summary>
public class GraphPointInfo
{
    private int position;

    /// <summary>
    /// Indicates whether data exists for this specific point.
    /// </summary>
    private bool isDataExists = true;

    /// <summary>
    ///Gets or sets DataPoint value.
    /// </summary>
    private double dataPoints;
    /// <summary>
    /// Gets or sets the position of the point.
    /// </summary>
    public int Position
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether data exists for this specific point.
    /// </summary>
    public bool IsDataExists
    {
        get
        {
            return isDataExists;
        }

        set
        {
            isDataExists = value;
        }
    }

    /// <summary>
    /// Gets or sets DataPoint value.
    /// </summary>
    public double ActivityData
    {
        get
        {
            return dataPoints;
        }

        set
        {
            dataPoints = value;
        }
    }

    /// <summary>
    /// Gets or sets datetime for current activity.
    /// </summary>
    private DateTime activityDate;

    /// <summary>
    /// Gets or sets datetime for current activity.
    /// </summary>
    public DateTime ActivityDate
    {
        get
        {
            return activityDate;
        }

        set
        {
            activityDate = value;
        }
    }

    /// <summary>
    /// Gets Date string from Activity Date.
    /// </summary>
    public string DateString =>
            this.ActivityDate.ToString("dddd, MMMM d yyyy".Localize(), DateTimeExtension.ApplyCultureInfo());

    /// <summary>
    /// Gets a value indicating whether if there is no data: display no data, if no data is false: dont dispay anything.
    /// </summary>
    public bool DisplayNoDataText
    {
        get { return !IsDataExists; }
    }

    /// <summary>
    /// group ID of the label.
    /// </summary>
    private string groupAutomationId;

    /// <summary>
    /// Gets or sets group ID of the label.
    /// </summary>
    public string AutomationIdGroup
    {
        get
        {
            return this.groupAutomationId;
        }

        set
        {
            this.groupAutomationId = value;
        }
    }

    /// <summary>
    /// Gets heart rate value automaition id value.
    /// </summary>
    public string HeartRateValueAutomationId => $"{this.AutomationIdGroup}Value" +
        $"{this.ActivityDate.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture)}";

    /// <summary>
    /// Gets heart rate unit automaition id value.
    /// </summary>
    public string HeartRateUnitAutomationId => $"{this.AutomationIdGroup}Unit" +
        $"{this.ActivityDate.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture)}";

    /// <summary>
    /// Gets no data automaition id value.
    /// </summary>
    public string DataUnavailableAutomationId => $"{this.AutomationIdGroup}NoData" +
        $"{this.ActivityDate.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture)}";

    /// <summary>
    /// Gets date automaition id value.
    /// </summary>
    public string DateAutomationId => $"{this.AutomationIdGroup}Date" +
        $"{this.ActivityDate.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture)}";
}
