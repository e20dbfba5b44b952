/*
 * Base class for the sensor controls. It owns the shared ReportInterval dependency property and
 * routes each change of it to the subclass's OnReportIntervalChanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace SensorsUltrabook
{
    public abstract class SensorBase : Control
    {
        /// <summary>
        /// The default is 1, and the callback fires only when the value actually changes, so
        /// assigning 1 never reaches the device.
        /// </summary>
        protected static readonly DependencyProperty ReportIntervalProperty =
            DependencyProperty.Register("ReportInterval", typeof(int), typeof(SensorBase),
                new PropertyMetadata(1, new PropertyChangedCallback(ReportIntervalPropertyChanged)));

        public int ReportInterval
        {
            get => (int)GetValue(ReportIntervalProperty);
            set => SetValue(ReportIntervalProperty, value);
        }

        private static void ReportIntervalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sensorBase = d as SensorBase;
            sensorBase.OnReportIntervalChanged(d, e);
        }

        protected abstract void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e);
    }
}
