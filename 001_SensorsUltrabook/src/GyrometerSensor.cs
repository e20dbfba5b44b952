/*
 * Exposes the default gyrometer's angular velocity around the X, Y and Z axes as dependency
 * properties that only the class or its subclasses may set. Readings are copied on the control's
 * dispatcher thread, and the ReportInterval inherited from SensorBase is forwarded to the device
 * when it changes.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Windows.Devices.Sensors;

namespace SensorsUltrabook
{
    public class GyrometerSensor : SensorBase
    {
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register("X", typeof(double), typeof(GyrometerSensor), new PropertyMetadata((double)0));

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register("Y", typeof(double), typeof(GyrometerSensor), new PropertyMetadata((double)0));

        public static readonly DependencyProperty ZProperty =
            DependencyProperty.Register("Z", typeof(double), typeof(GyrometerSensor), new PropertyMetadata((double)0));

        private readonly Gyrometer _gyrometer;

        public GyrometerSensor()
        {
            // On hardware without a gyrometer this is null, so no handler is attached, the axes
            // stay 0 and interval changes are ignored.
            _gyrometer = Gyrometer.GetDefault();

            if (_gyrometer != null)
            {
                _gyrometer.ReadingChanged += GyrometerReadingChanged;
            }
        }

        public double X
        {
            get => (double)GetValue(XProperty);
            protected set => SetValue(XProperty, value);
        }

        public double Y
        {
            get => (double)GetValue(YProperty);
            protected set => SetValue(YProperty, value);
        }

        public double Z
        {
            get => (double)GetValue(ZProperty);
            protected set => SetValue(ZProperty, value);
        }

        private async void GyrometerReadingChanged(Gyrometer sender, GyrometerReadingChangedEventArgs args)
        {
            // Any exception raised while queuing or awaiting the update is caught and discarded,
            // which leaves X, Y and Z at their previous values.
            try
            {
                // Update the UI thread by using the control's dispatcher.
                await Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    // The reading is captured once so that all three axes come from the same
                    // sample.
                    GyrometerReading reading = args.Reading;
                    X = reading.AngularVelocityX;
                    Y = reading.AngularVelocityY;
                    Z = reading.AngularVelocityZ;
                }));
            }
            catch
            {
            }

        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_gyrometer != null)
            {
                _gyrometer.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
