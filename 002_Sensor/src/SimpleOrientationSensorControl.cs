/*
 * Exposes the device's coarse orientation, from the default SimpleOrientationSensor, as a bindable
 * OrientationValue. It derives from Control rather than SensorBase and sets no report interval.
 * OrientationChanged is raised off the UI thread, so the handler reposts the new value through the
 * Dispatcher and the dependency property is written on its owning thread.
 */
using System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.Devices.Sensors;

namespace Sensor
{
    public class SimpleOrientationSensorControl : Control
    {
        public static readonly DependencyProperty OrientationValueProperty = DependencyProperty.Register("OrientationValue", typeof(SimpleOrientation),
                                    typeof(SimpleOrientationSensorControl), new PropertyMetadata(DependencyProperty.UnsetValue));

        /// <summary>
        /// Null if the device has no such sensor; in that case nothing is subscribed and
        /// OrientationValue is never written.
        /// </summary>
        private readonly SimpleOrientationSensor _simpleOrientationSensor;

        public SimpleOrientationSensorControl()
        {
            _simpleOrientationSensor = SimpleOrientationSensor.GetDefault();
            if (null != _simpleOrientationSensor)
            {
                _simpleOrientationSensor.OrientationChanged += SimpleOrientationSensorOrientationChanged;
            }

        }

        public SimpleOrientation OrientationValue
        {
            get { return (SimpleOrientation)GetValue(OrientationValueProperty); }
            protected set { SetValue(OrientationValueProperty, value); }
        }

        private async void SimpleOrientationSensorOrientationChanged(SimpleOrientationSensor sender,
                      SimpleOrientationSensorOrientationChangedEventArgs args)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Update our bindable properties
                OrientationValue = args.Orientation;
            });
        }
    }
}
