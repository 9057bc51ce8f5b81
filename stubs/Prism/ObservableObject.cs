// Stand-in for Prism 5's ObservableObject<T> (Microsoft.Practices.Prism), which no registry here
// serves.
using System.ComponentModel;

namespace Microsoft.Practices.Prism
{
    /// <summary>
    /// Holds one value and raises PropertyChanged when it is set.
    /// </summary>
    public class ObservableObject<T> : INotifyPropertyChanged
    {
        private T _value;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
