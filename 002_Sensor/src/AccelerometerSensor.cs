/*
 * Exposes the default accelerometer's three-axis readings as bindable dependency properties on a
 * control. The constructor finds the hardware and subscribes to its reading events. Each event is
 * passed to the UI thread, where X, Y and Z are written together. Changes to the inherited
 * ReportInterval reach the device through the override at the end. With no accelerometer, nothing
 * is subscribed and the properties keep their defaults.
 */
using System;
using Windows.Devices.Sensors;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Sensor
{
    public class AccelerometerSensor : SensorBase
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.Register(
            "X",
            typeof(double),
            typeof(AccelerometerSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double X
        {
            get => (double)GetValue(XProperty);
            protected set => SetValue(XProperty, value);
        }

        public static readonly DependencyProperty YProperty = DependencyProperty.Register(
            "Y",
            typeof(double),
            typeof(AccelerometerSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double Y
        {
            get => (double)GetValue(YProperty);
            protected set => SetValue(YProperty, value);
        }

        public static readonly DependencyProperty ZProperty = DependencyProperty.Register(
            "Z",
            typeof(double),
            typeof(AccelerometerSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double Z
        {
            get => (double)GetValue(ZProperty);
            protected set => SetValue(ZProperty, value);
        }

        private readonly Accelerometer _accelerometer;
        public AccelerometerSensor()
        {
            // GetDefault returns null on a device without an accelerometer, and every later use
            // checks for that.
            _accelerometer = Accelerometer.GetDefault();

            if (_accelerometer != null)
            {
                _accelerometer.ReadingChanged += AccelerometerReadingChanged;
            }
        }

        private async void AccelerometerReadingChanged(Accelerometer sender, AccelerometerReadingChangedEventArgs args)
        {
            // Reading events arrive on a sensor thread, but dependency properties may only be set
            // on the thread that owns the control, so the update is queued on its dispatcher.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                var reading = args.Reading;
                X = reading.AccelerationX;
                Y = reading.AccelerationY;
                Z = reading.AccelerationZ;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_accelerometer == null)
            {
                return;
            }
            // Passes the interval, in milliseconds, on to the hardware.
            _accelerometer.ReportInterval = (uint)ReportInterval;
        }
    }
}
