using System.ComponentModel;

namespace Rendazo.ApplicationModel.Services
{
    /// <summary>
    /// What a view model shown by the popup service offers: change notification and the closed,
    /// closing, activated and content-rendered hooks.
    /// </summary>
    public interface IPopupServiceViewModelBase : INotifyPropertyChanged, IPopupServiceClosedAware, IPopupServiceClosingAware, IPopupServiceActivated, IPopupServiceContentRendered
    {
    }
}
