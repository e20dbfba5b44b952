/*
 * Exposes the default inclinometer's pitch, roll and yaw, in degrees, as bindable dependency
 * properties on a SensorBase-derived class. The constructor hooks the device's ReadingChanged
 * event. Each reading is moved onto the UI thread and its three angles are copied into the
 * properties. ReportInterval changes from the base class are forwarded to the device. With no
 * inclinometer present, nothing is subscribed and the angles are never updated.
 */
using System;

using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Automation.Provider;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace Sensor
{
    public class InclinometerSensor : SensorBase
    {
        public static readonly DependencyProperty PitchProperty = DependencyProperty.Register("Pitch", typeof(double),
                    typeof(InclinometerSensor), new PropertyMetadata(DependencyProperty.UnsetValue));

        public static readonly DependencyProperty RollProperty = DependencyProperty.Register("Roll", typeof(double),
                    typeof(InclinometerSensor), new PropertyMetadata(DependencyProperty.UnsetValue));

        public static readonly DependencyProperty YawProperty = DependencyProperty.Register("Yaw", typeof(double),
                    typeof(InclinometerSensor), new PropertyMetadata(DependencyProperty.UnsetValue));

        /// <summary>
        /// Null when the device has no inclinometer, which GetDefault reports by returning null;
        /// each use below sits behind a null check.
        /// </summary>
        private readonly Windows.Devices.Sensors.Inclinometer _inclinometer;

        public InclinometerSensor()
        {
            _inclinometer = Windows.Devices.Sensors.Inclinometer.GetDefault();
            if (null != _inclinometer)
            {
                _inclinometer.ReadingChanged += InclinometerReadingChanged;
            }
        }

        public double Pitch
        {
            get { return (double)GetValue(PitchProperty); }
            // The setters are protected, so bindings can only read these values; the reading
            // handler (or a subclass) writes them.
            protected set { SetValue(PitchProperty, value); }
        }

        public double Roll
        {
            get { return (double)GetValue(RollProperty); }
            protected set { SetValue(RollProperty, value); }
        }

        public double Yaw
        {
            get { return (double)GetValue(YawProperty); }
            protected set { SetValue(YawProperty, value); }
        }

        private async void InclinometerReadingChanged(Windows.Devices.Sensors.Inclinometer sender, Windows.Devices.Sensors.InclinometerReadingChangedEventArgs args)
        {
            // ReadingChanged fires off the UI thread, while dependency properties may only be set
            // on the thread that owns them, so the three writes are queued on this object's
            // Dispatcher.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                var reading = args.Reading;

                // Update our bindable properties
                Pitch = reading.PitchDegrees;
                Roll = reading.RollDegrees;
                Yaw = reading.YawDegrees;
            });
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (null != _inclinometer)
            {
                // Pushes the interval held by SensorBase down to the device, cast to the unsigned
                // type the sensor API takes.
                _inclinometer.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
