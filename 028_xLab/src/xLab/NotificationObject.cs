/*
 * Base for bindable objects: callers name a changed property and every PropertyChanged subscriber
 * is notified with that name.
 */
using System.ComponentModel;

namespace xLab
{
    public class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        public void RaisePropertyChanged(string propName)
        {
            // When nothing is subscribed the event is null and the call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
