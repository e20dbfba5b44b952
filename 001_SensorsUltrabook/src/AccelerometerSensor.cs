/*
 * Exposes the default accelerometer's X, Y and Z acceleration as bindable dependency properties on
 * a WPF control. The constructor subscribes to hardware readings, and each reading is copied onto
 * the control on its dispatcher thread. Changes to the ReportInterval inherited from SensorBase
 * are forwarded to the device.
 */
using System;
using System.Windows;
using Windows.Devices.Sensors;

namespace SensorsUltrabook
{
    public class AccelerometerSensor : SensorBase
    {
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register("X", typeof(double), typeof(AccelerometerSensor), new PropertyMetadata((double)0));

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register("Y", typeof(double), typeof(AccelerometerSensor), new PropertyMetadata((double)0));

        public static readonly DependencyProperty ZProperty =
            DependencyProperty.Register("Z", typeof(double), typeof(AccelerometerSensor), new PropertyMetadata((double)0));

        private readonly Accelerometer _accelerometer;

        public AccelerometerSensor()
        {
            try
            {
                // GetDefault returns null on a machine without an accelerometer, so X, Y and Z
                // stay at 0 and interval changes are ignored; if the call throws, the message is
                // shown and the field stays null.
                _accelerometer = Accelerometer.GetDefault();

                if (_accelerometer != null)
                {
                    _accelerometer.ReadingChanged += AccelerometerReadingChanged;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public double X
        {
            get => (double)GetValue(XProperty);
            set => SetValue(XProperty, value);
        }

        public double Y
        {
            get => (double)GetValue(YProperty);
            set => SetValue(YProperty, value);
        }

        public double Z
        {
            get => (double)GetValue(ZProperty);
            set => SetValue(ZProperty, value);
        }

        private async void AccelerometerReadingChanged(Accelerometer sender, AccelerometerReadingChangedEventArgs args)
        {
            // Readings arrive off the UI thread, and dependency properties may only be set on the
            // thread that owns the control, so all three axes are written inside one dispatcher
            // callback.
            await Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                X = args.Reading.AccelerationX;
                Y = args.Reading.AccelerationY;
                Z = args.Reading.AccelerationZ;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_accelerometer != null)
            {
                _accelerometer.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
