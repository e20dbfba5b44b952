/*
 * Base control for the sensor wrappers. It holds the shared ReportInterval property and sends each
 * change of it, through a static callback, to the subclass override that applies it to the
 * hardware.
 */
using Windows.UI.Xaml;

namespace Sensor
{
    public abstract class SensorBase : Windows.UI.Xaml.Controls.Control
    {
        public static readonly DependencyProperty ReportIntervalProperty = DependencyProperty.Register(
            "ReportInterval",
            typeof(int),
            typeof(SensorBase),
            new PropertyMetadata(DependencyProperty.UnsetValue, ReportIntervalPropertyChanged));

        public int ReportInterval
        {
            get => (int)GetValue(ReportIntervalProperty);
            set => SetValue(ReportIntervalProperty, value);
        }

        /// <summary>
        /// Dependency property change callbacks must be static, so this one hands off to the
        /// instance's override.
        /// </summary>
        private static void ReportIntervalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sensor = d as SensorBase;
            sensor.OnReportIntervalChanged(d, e);
        }

        protected abstract void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e);
    }
}
