using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
/// The transmissions log: a month at a time, the days the monitor transmitted. The month moves back
/// as far as the view model's oldest date and forward up to the current month; each move runs the
/// view model's MonthChangedCommand. The walkthrough (TransmissionsLogOnBoardingView) shows a fixed
/// month and highlights the information button.
/// </summary>
public partial class TransmissionLogView : ContentPage
{
    private DateTime currentMonth;
    private Action showPreviousAction;
    private bool isMonthChangeDisabled;

    public TransmissionLogView()
    {
        InitializeComponent();
        SetCurrentDate(DateTime.Now.Date, null);
    }

    /// <summary>
    /// Shows the month of the date; the action runs, instead of the move, when the previous month is asked for.
    /// </summary>
    public void SetCurrentDate(DateTime date, Action showPreviousAction)
    {
        currentMonth = new DateTime(date.Year, date.Month, 1);
        this.showPreviousAction = showPreviousAction;
        ShowMonth();
    }

    public void DisableMonthChange(bool isDisabled)
    {
        isMonthChangeDisabled = isDisabled;
        ShowMonth();
    }

    public Rect GetInformationIconArea()
    {
        var position = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, informationIcon);
        return new Rect(position.X, position.Y, informationIcon.Width, informationIcon.Height);
    }

    /// <summary>
    /// The size of the page is known (another form of the handler, for the pages built on this one).
    /// </summary>
    protected virtual void OnSizeAllocated(double width, double height, int marker)
    {
        base.OnSizeAllocated(width, height);
    }

    private void OnPreviousMonthClicked(object sender, EventArgs e)
    {
        if (showPreviousAction != null)
        {
            showPreviousAction();
            return;
        }

        ChangeMonth(-1);
    }

    private void OnNextMonthClicked(object sender, EventArgs e) => ChangeMonth(1);

    private void ChangeMonth(int months)
    {
        currentMonth = currentMonth.AddMonths(months);
        ShowMonth();
        ICommand monthChanged = (BindingContext as TransmissionsLogViewModel)?.MonthChangedCommand;
        monthChanged?.Execute(currentMonth);
    }

    private void ShowMonth()
    {
        var minDate = (BindingContext as TransmissionsLogViewModel)?.MinDate ?? DateTime.MinValue;
        monthLabel.Text = currentMonth.ToString("MMMM yyyy", DateTimeExtension.ApplyCultureInfo());
        previousMonthButton.IsEnabled = !isMonthChangeDisabled && currentMonth > minDate;
        nextMonthButton.IsEnabled = !isMonthChangeDisabled && currentMonth < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        ShowMonth();
    }
}
