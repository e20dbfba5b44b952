/*
 * Publishes the default orientation sensor's quaternion and rotation matrix as bindable dependency
 * properties. It follows the same pattern as the inclinometer wrapper: subscribe in the
 * constructor, copy each reading on the UI dispatcher, and forward ReportInterval changes to the
 * device. If no orientation sensor exists, GetDefault yields null, both properties stay unset, and
 * their getters, which use as, return null.
 */
using System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.Devices.Sensors;

namespace Sensor
{
    public class OrientationSensorControl : SensorBase
    {
        public static readonly DependencyProperty QuaternionProperty = DependencyProperty.Register("Quaternion", typeof(SensorQuaternion),
                typeof(OrientationSensorControl), new PropertyMetadata(DependencyProperty.UnsetValue));

        public static readonly DependencyProperty RotationMatrixProperty = DependencyProperty.Register("RotationMatrix", typeof(SensorRotationMatrix),
                typeof(OrientationSensorControl), new PropertyMetadata(DependencyProperty.UnsetValue));

        /// <summary>
        /// Null when absent; it is checked before subscribing and before the interval is set.
        /// </summary>
        private readonly OrientationSensor _orientationSensor;

        public OrientationSensorControl()
        {
            _orientationSensor = OrientationSensor.GetDefault();
            if (null != _orientationSensor)
            {
                _orientationSensor.ReadingChanged += OrientationSensorReadingChanged;
            }
        }

        public SensorQuaternion Quaternion
        {
            get { return GetValue(QuaternionProperty) as SensorQuaternion; }
            protected set { SetValue(QuaternionProperty, value); }
        }

        public SensorRotationMatrix RotationMatrix
        {
            get { return GetValue(RotationMatrixProperty) as SensorRotationMatrix; }
            protected set { SetValue(RotationMatrixProperty, value); }
        }

        private async void OrientationSensorReadingChanged(OrientationSensor sender, OrientationSensorReadingChangedEventArgs args)
        {
            // Both values are taken from the same reading inside one queued callback, so the
            // quaternion and the matrix describe the same moment once the update runs.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                var reading = args.Reading;

                // Update our bindable properties
                Quaternion = reading.Quaternion;
                RotationMatrix = reading.RotationMatrix;
            });
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (null != _orientationSensor)
            {
                // Pushes the interval from SensorBase down to the hardware, converted to uint.
                _orientationSensor.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
