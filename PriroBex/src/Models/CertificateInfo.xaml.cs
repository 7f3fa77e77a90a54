/*
 * A WPF user control that shows a certificate time in its Serial text and colors its Title,
 * choosing a label and color from how the parsed time compares with a given date and the current
 * clock. Only the two-argument constructor parses and classifies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for CertificateInfo.xaml
    /// </summary>
    public partial class CertificateInfo : UserControl
    {
        public const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public CertificateInfo()
        {
            InitializeComponent();
        }

        public CertificateInfo(string time)
        {
            InitializeComponent();
            Serial.Text = time;
        }

        public CertificateInfo(string time, DateTime certValidTo)
        {
            InitializeComponent();
            DateTime certExpiredDate;
            // Only the exact TIME_FORMAT pattern parses, regardless of the user's culture;
            // anything else goes to the else branch.
            bool validSerialDate = DateTime.TryParseExact(time, TIME_FORMAT, CultureInfo.InvariantCulture ,DateTimeStyles.None, out certExpiredDate);
            if (validSerialDate)
            {
                // Redisplays the time day-first.
                time = certExpiredDate.ToString("dd/MM/yyyy HH:mm:ss");
                // Checked before DateTime.Now, so a time past certValidTo takes this branch even
                // if also in the future; a time equal to now counts as still valid.
                if (certExpiredDate.CompareTo(certValidTo) > 0)
                {
                    Serial.Text = time + "\n(Sẽ được gia hạn bù)";
                    Title.Foreground = (Brush)new BrushConverter().ConvertFromString("#3e8ef7");
                }
                else if (certExpiredDate.CompareTo(DateTime.Now) >= 0)
                {
                    Serial.Text = time + "\n(Còn hiệu lực)";
                    Title.Foreground = (Brush)new BrushConverter().ConvertFromString("#3e8ef7");
                }
                else
                {
                    Serial.Text = time + "\n(Đã hết hạn)";
                    Title.Foreground = (Brush)new BrushConverter().ConvertFromString("#ff4c52");
                }
            }
            else
            {
                // Unparseable input is shown unchanged, in the expired color.
                Serial.Text = time;
                Title.Foreground = (Brush)new BrushConverter().ConvertFromString("#ff4c52");
            }
        }

    }
}
