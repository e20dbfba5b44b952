/*
 * Reports the default compass's heading as two bindable properties, one against magnetic north and
 * one against true north. Readings are subscribed only when a compass exists and are applied on
 * the UI thread. ReportInterval changes from the base class are passed on to the hardware.
 */
using System;
using Windows.Devices.Sensors;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Sensor
{
    public class CompassSensor : SensorBase
    {
        public static readonly DependencyProperty MagneticNorthProperty = DependencyProperty.Register(
            "MagneticNorth",
            typeof(double),
            typeof(CompassSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double MagneticNorth
        {
            get => (double)GetValue(MagneticNorthProperty);
            protected set => SetValue(MagneticNorthProperty, value);
        }

        public static readonly DependencyProperty TrueNorthProperty = DependencyProperty.Register(
            "TrueNorth",
            typeof(double),
            typeof(CompassSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public double TrueNorth
        {
            get => (double)GetValue(TrueNorthProperty);
            protected set => SetValue(TrueNorthProperty, value);
        }

        private readonly Compass _compass;
        public CompassSensor()
        {
            // This is null when the device has no compass, and then both headings keep their
            // defaults.
            _compass = Compass.GetDefault();
            if (_compass != null)
            {
                _compass.ReadingChanged += CompassReadingChanged;
            }
        }

        private async void CompassReadingChanged(Compass sender, CompassReadingChangedEventArgs args)
        {
            // Readings arrive off the UI thread, so the property writes are queued on the
            // control's dispatcher.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                var reading = args.Reading;
                MagneticNorth = reading.HeadingMagneticNorth;
                // True north is optional in a reading. When it is missing, TrueNorth becomes NaN:
                // a reading with only a magnetic heading of 90 gives MagneticNorth 90 and
                // TrueNorth NaN.
                TrueNorth = reading.HeadingTrueNorth == null ? Double.NaN : reading.HeadingTrueNorth.Value;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_compass == null)
            {
                return;
            }
            _compass.ReportInterval = (uint)ReportInterval;
        }
    }
}
