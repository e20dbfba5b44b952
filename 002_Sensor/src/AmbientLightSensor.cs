/*
 * Publishes the default light sensor's illuminance in lux as a bindable property. It is updated on
 * the UI thread for each reading and stays at its default when the device has no light sensor.
 */
using System;
using Windows.Devices.Sensors;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Sensor
{
    public class AmbientLightSensor : SensorBase
    {
        public static readonly DependencyProperty IlluminanceProperty = DependencyProperty.Register(
            "Illuminance",
            typeof(float),
            typeof(AmbientLightSensor),
            new PropertyMetadata(DependencyProperty.UnsetValue));

        public float Illuminance
        {
            get => (float)GetValue(IlluminanceProperty);
            protected set => SetValue(IlluminanceProperty, value);
        }

        private readonly LightSensor _lightSensor;
        public AmbientLightSensor()
        {
            // This is null when no light sensor is present, and then the subscription and interval
            // forwarding are skipped.
            _lightSensor = LightSensor.GetDefault();
            if (_lightSensor != null)
            {
                _lightSensor.ReadingChanged += LightSensorReadingChanged;
            }
        }

        private async void LightSensorReadingChanged(LightSensor sender, LightSensorReadingChangedEventArgs args)
        {
            // Moves the write to the control's UI thread, because the reading event is raised on
            // another thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                Illuminance = args.Reading.IlluminanceInLux;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Without a light sensor, an interval change is simply ignored.
            if (_lightSensor == null)
            {
                return;
            }
            _lightSensor.ReportInterval = (uint)ReportInterval;
        }
    }
}
