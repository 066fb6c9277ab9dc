/*
 * Holds one point in signed decimal degrees, with north and east positive. It converts the point
 * to a screen pixel, to degree-minute-second text with a hemisphere letter, or back from a pair of
 * fixed-column strings. The text methods are built from the Degree, Min, Sec and State helpers,
 * which all work on the absolute value.
 */
namespace TrackingController
{
    using System;
    using System.Drawing;
    [Serializable]
    public class Position {
        double latitude;
        double longitude;
        public Position(double lat, double lon)
        {
            latitude = lat;
            longitude = lon;
        }
        public double Latitude{ 
            get{return latitude;}
            set{latitude = value;}
        }
        public double Longitude{ 
            get{return longitude;}
            set{longitude = value;}
        }
        /// <summary>
        /// Y grows as latitude falls below dLatOffset, so north is up on screen, and the + 0.5
        /// before the cast rounds non-negative values. Example: lon 10.5, offset 10, scale 100
        /// gives X 50; lat 45.25, offset 46, scale 100 gives Y 75.
        /// </summary>
        public Point ToPoint(double dScaleX, double dScaleY, double dLatOffset, double dLonOffset)
        {
            int X = (int)((Longitude - dLonOffset) * dScaleX + 0.5);
            int Y = (int)((dLatOffset - Latitude) * dScaleY + 0.5);
            return new Point(X, Y);
        }
        public int LonDegree()
        {
            return (int)System.Math.Abs(longitude);
        }
        public int LonMin()
        {
            return (int)((System.Math.Abs(longitude) - (int)System.Math.Abs(longitude)) * 60.0);
        }
        public int LonSec()
        {
            // For 122.5125 the degree is 122 and the minute is 0.5125 * 60 = 30.75, truncated to
            // 30. The second is 441045 - (439200 + 1800), which rounds to 45.
            return (int)(System.Math.Abs(longitude) * 3600.0 - (LonDegree()*3600 + LonMin()*60) + 0.5);
        }        
        public string LonState()
        {
            if(longitude > 0)return "E";
            else return "W";
        }
        public int LatDegree()
        {
            return (int)System.Math.Abs(latitude);
        }
        public int LatMin()
        {
            return (int)((System.Math.Abs(latitude)-(int)System.Math.Abs(latitude))*60.0);
        }
        public int LatSec()
        {
            return (int)(System.Math.Abs(latitude)*3600.0 - (LatDegree()*3600 + LatMin()*60) + 0.5);
        }        
        public string LatState()
        {
            if(latitude>0)return "N";
            else return "S";
        }
        public string LonString()
        {
            // Longitude -122.5125 yields Lon 122 30' 45" W, and a zero minute or second field
            // prints as 00.
            string strLon = "Lon " + System.Convert.ToString(this.LonDegree()) + " "; 
            if(LonMin() > 0)
                strLon = strLon + System.Convert.ToString(this.LonMin()) + "\' "; 
            else strLon = strLon + "00'";
            if(LonSec() > 0)
                strLon = strLon + System.Convert.ToString(this.LonSec()) +"\" "; 
            else strLon = strLon + "00\" ";
            strLon = strLon + this.LonState();
            return strLon;
        }
        public string LatString()
        {
            string strLat = "Lat " + System.Convert.ToString(this.LatDegree()) + " "; 
            if(LatMin() > 0)
                strLat = strLat + System.Convert.ToString(this.LatMin()) + "\' "; 
            else strLat = strLat + "00\'";
            if(LatSec() > 0)
                strLat = strLat + System.Convert.ToString(this.LatSec()) +"\" "; 
            else strLat = strLat + "00\" ";
            strLat = strLat + this.LatState();
            return strLat;
        }
        /// <summary>
        /// Reads fixed columns: two (latitude) or three (longitude) degree digits, then five minute
        /// characters, then the hemisphere letter. Example: "4530.50N" gives 45 + 30.50 / 60 =
        /// 45.508333, and "12230.75W" gives -122.5125.
        /// </summary>
        public static Position StringToObject(string latStr, string lonStr)
        {
            double lat, lon;
            if(latStr == null || lonStr == null)
                return null;
            // Shorter strings make Substring throw here, outside the try, so the caller gets the
            // exception instead of null.
            string latState = latStr.Substring(7, 1);
            string lonState = lonStr.Substring(8, 1);
            if((latState != "N" && latState != "S" 
                && latState != "\'" && latState != "," )
                || (lonState != "E" 
                    && lonState != "W" && lonState != "(" && lonState != ")")
                    )
                return null;
            try
            {
                lat = Convert.ToDouble(latStr.Substring(0, 2)) + 
                    Convert.ToDouble(latStr.Substring(2, 5))/60;
                lon = Convert.ToDouble(lonStr.Substring(0, 3)) + 
                    Convert.ToDouble(lonStr.Substring(3, 5))/60;
            }
            catch(Exception)
            {
                return null;
            }
            if(lat > 90 || lat < 0 || lon > 180 || lon < 0)
                return null;
            // ',' and ')' negate the value like S and W, while ''' and '(' leave it positive. The
            // range test above ran on the unsigned value.
            if(latState == "S" || latState == ",")
                lat = -lat;
            if(lonState == "W" || lonState == ")")
                lon = -lon;
            return new Position(lat, lon);
        }
    }
}
