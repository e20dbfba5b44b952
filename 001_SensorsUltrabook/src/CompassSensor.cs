/*
 * Reports the default compass's heading relative to magnetic and true north as dependency
 * properties. Each reading is copied onto the control's dispatcher thread, and the inherited
 * ReportInterval is forwarded to the device.
 */
using System;
using System.Windows;
using Windows.Devices.Sensors;

namespace SensorsUltrabook
{
    public class CompassSensor : SensorBase
    {
        public static readonly DependencyProperty MagneticNorthProperty =
            DependencyProperty.Register("MagneticNorth", typeof(double), typeof(CompassSensor), new PropertyMetadata((double)0));

        public static readonly DependencyProperty TrueNorthProperty =
           DependencyProperty.Register("TrueNorth", typeof(double), typeof(CompassSensor), new PropertyMetadata((double)0));

        private readonly Compass _compass;

        public CompassSensor()
        {
            // With no compass present this is null, so both headings stay 0 and interval changes
            // do nothing.
            _compass = Compass.GetDefault();

            if (_compass != null)
            {
                _compass.ReadingChanged += CompassReadingChanged;
            }
        }

        public double MagneticNorth
        {
            get => (double)GetValue(MagneticNorthProperty);
            protected set => SetValue(MagneticNorthProperty, value);
        }

        public double TrueNorth
        {
            get => (double)GetValue(TrueNorthProperty);
            protected set => SetValue(TrueNorthProperty, value);
        }

        private async void CompassReadingChanged(Compass sender, CompassReadingChangedEventArgs args)
        {
            // Both headings are taken from the same reading, so they describe one sample.
            await Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                CompassReading reading = args.Reading;
                MagneticNorth = reading.HeadingMagneticNorth;
                // HeadingTrueNorth is nullable because the device may not supply it; null becomes
                // NaN, which lets a binding tell an unknown heading apart from a real heading of 0
                // degrees.
                TrueNorth = reading.HeadingTrueNorth != null ? (double)reading.HeadingTrueNorth : double.NaN;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_compass != null)
            {
                _compass.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
