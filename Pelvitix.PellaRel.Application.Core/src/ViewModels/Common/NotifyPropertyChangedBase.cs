using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public class NotifyPropertyChangedBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// This method is use to update only the UI property change instead of all ViewModel
    /// </summary>
    /// <typeparam name="T">Property type</typeparam>
    /// <param name="backingStore">Backing field variable</param>
    /// <param name="value">new value which need to set</param>
    /// <param name="propertyName">Notification name</param>
    /// <returns>True if value updated else false</returns>
    protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
    {
        if(EqualityComparer<T>.Default.Equals(backingStore, value))
        {
            return false;
        }

        backingStore = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
