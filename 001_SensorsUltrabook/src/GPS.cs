/*
 * Tracks the device position through a Geolocator and publishes latitude as X1, longitude as Y1
 * and the position's accuracy as Z1. Each PositionChanged event is marshalled to the control's
 * dispatcher before the three properties are set. Changes to ReportInterval from SensorBase are
 * passed to the geolocator.
 */
using System;
using System.Windows;
using Windows.Devices.Geolocation;

namespace SensorsUltrabook
{
    public class GPS : SensorBase
    {
        public static readonly DependencyProperty X1Property =
            DependencyProperty.Register("X1", typeof(double), typeof(GPS), new PropertyMetadata((double)0));

        public static readonly DependencyProperty Y1Property =
            DependencyProperty.Register("Y1", typeof(double), typeof(GPS), new PropertyMetadata((double)0));

        public static readonly DependencyProperty Z1Property =
            DependencyProperty.Register("Z1", typeof(double), typeof(GPS), new PropertyMetadata((double)0));

        private Geolocator _geolocator;

        public GPS()
        {
            try
            {
                // If construction throws, the message is shown in a message box and the field
                // stays null, so no position updates arrive and interval changes are skipped.
                _geolocator = new Geolocator();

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
            get => (double)GetValue(X1Property);
            set => SetValue(X1Property, value);
        }

        public double Y1
        {
            get => (double)GetValue(Y1Property);
            set => SetValue(Y1Property, value);
        }

        public double Z1
        {
            get => (double)GetValue(Z1Property);
            set => SetValue(Z1Property, value);
        }

        private async void OnPositionChanged(Geolocator sender, PositionChangedEventArgs e)
        {
            await Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                Geoposition position = e.Position;
                X1 = position.Coordinate.Latitude;
                Y1 = position.Coordinate.Longitude;
                // Accuracy is the radius of uncertainty in meters around the latitude and
                // longitude, not an altitude.
                Z1 = position.Coordinate.Accuracy;
            }));
        }

        protected override void OnReportIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (_geolocator != null)
            {
                // ReportInterval is in milliseconds; the int is cast to the geolocator's unsigned
                // interval.
                _geolocator.ReportInterval = (uint)ReportInterval;
            }
        }
    }
}
