using System;
using System.Windows;
using Windows.Devices.Geolocation;

namespace SensorsUltrabook
{
    /// <summary>
    /// Exposes location as X1 (latitude), Y1 (longitude) and Z1 (accuracy, in metres).
    /// </summary>
    public class GPS : SensorBase
    {
        public static readonly DependencyProperty XProperty1 =
            DependencyProperty.Register("X1", typeof(double), typeof(GPS), new PropertyMetadata((double)0));

        public static readonly DependencyProperty YProperty1 =
            DependencyProperty.Register("Y1", typeof(double), typeof(GPS), new PropertyMetadata((double)0));

        public static readonly DependencyProperty ZProperty1 =
            DependencyProperty.Register("Z1", typeof(double), typeof(GPS), new PropertyMetadata((double)0));

        private Geolocator _geolocator = null;

        public GPS()
        {
            _geolocator = null;
            try
            {
                // Construction can throw, for example when location access is unavailable; the
                // message box then shows it and the control keeps its zero values.
                _geolocator = new Geolocator();

                // The constructor never yields null, so this guard only matters if the field is
                // reset elsewhere.
                if (_geolocator != null)
                {
                    _geolocator.PositionChanged += OnPositionChanged;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public double X1
        {
            get => (double)GetValue(XProperty1);
            set => SetValue(XProperty1, value);
        }

        public double Y1
        {
            get => (double)GetValue(YProperty1);
            set => SetValue(YProperty1, value);
        }

        public double Z1
        {
            get => (double)GetValue(ZProperty1);
            set => SetValue(ZProperty1, value);
        }

        /// <summary>
        /// PositionChanged is raised on a background thread; coordinates are copied on the UI
        /// thread where the properties live.
        /// </summary>
        private async void OnPositionChanged(Geolocator sender, PositionChangedEventArgs e)
        {
            await Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                Geoposition coordinate = e.Position;
                X1 = coordinate.Coordinate.Latitude;
                Y1 = coordinate.Coordinate.Longitude;
                Z1 = coordinate.Coordinate.Accuracy;
            }));
        }

        /// <summary>
        /// ReportInterval here is in milliseconds between position updates, the same unit as the
        /// sensors.
        /// </summary>
        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_geolocator != null)
            {
                _geolocator.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
