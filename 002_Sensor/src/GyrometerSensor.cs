/*
 * Exposes the default gyrometer's angular velocity about each of three axes as bindable X, Y and Z
 * properties on a control. The constructor finds the hardware and subscribes to readings only if
 * one exists. Each reading is copied onto the properties on the UI thread, and the inherited
 * ReportInterval is passed through to the device.
 */
using System;
using Windows.Devices.Sensors;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Sensor
{
    public class GyrometerSensor : SensorBase
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.Register(
            "X",
            typeof(double),
            typeof(GyrometerSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double X
        {
            get => (double)GetValue(XProperty);
            // Only the reading handler and subclasses can write this value, so bindings see it as
            // read-only.
            protected set => SetValue(XProperty, value);
        }

        public static readonly DependencyProperty YProperty = DependencyProperty.Register(
            "Y",
            typeof(double),
            typeof(GyrometerSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double Y
        {
            get => (double)GetValue(YProperty);
            protected set => SetValue(YProperty, value);
        }

        public static readonly DependencyProperty ZProperty = DependencyProperty.Register(
            "Z",
            typeof(double),
            typeof(GyrometerSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double Z
        {
            get => (double)GetValue(ZProperty);
            protected set => SetValue(ZProperty, value);
        }

        private readonly Gyrometer _gyrometer;
        public GyrometerSensor()
        {
            // GetDefault returns null on hardware without a gyrometer, so every later use is
            // guarded.
            _gyrometer = Gyrometer.GetDefault();

            if (_gyrometer != null)
            {
                _gyrometer.ReadingChanged += GyrometerReadingChanged;
            }
        }

        private async void GyrometerReadingChanged(Gyrometer sender, GyrometerReadingChangedEventArgs args)
        {
            // The event is raised on a sensor thread, and dependency properties must be set from
            // the control's own thread, so the write is sent through the dispatcher.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                var reading = args.Reading;
                X = reading.AngularVelocityX;
                Y = reading.AngularVelocityY;
                Z = reading.AngularVelocityZ;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_gyrometer == null)
            {
                return;
            }
            _gyrometer.ReportInterval = (uint)ReportInterval;
        }
    }
}
