/*
 * Publishes the default light sensor's illuminance, in lux, as a dependency property that can be
 * set only from inside the class hierarchy, updating it on the control's dispatcher thread as
 * readings arrive.
 */
using System;
using System.Windows;
using Windows.Devices.Sensors;

namespace SensorsUltrabook
{
    public class AmbientLightSensor : SensorBase
    {
        public static readonly DependencyProperty IlluminanceProperty =
            DependencyProperty.Register("Illuminance", typeof(float), typeof(AmbientLightSensor), new PropertyMetadata((float)0));

        private readonly LightSensor _lightSensor;

        public AmbientLightSensor()
        {
            // A null result means no light sensor is present; Illuminance then stays 0 and report
            // interval changes have no effect.
            _lightSensor = LightSensor.GetDefault();

            if (_lightSensor != null)
            {
                _lightSensor.ReadingChanged += LightSensorReadingChanged;
            }
        }

        public float Illuminance
        {
            get => (float)GetValue(IlluminanceProperty);
            protected set => SetValue(IlluminanceProperty, value);
        }

        private async void LightSensorReadingChanged(LightSensor sender, LightSensorReadingChangedEventArgs args)
        {
            await Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                Illuminance = args.Reading.IlluminanceInLux;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_lightSensor != null)
            {
                // The int ReportInterval from SensorBase is cast to the device's unsigned interval
                // in milliseconds.
                _lightSensor.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
