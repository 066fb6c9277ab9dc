/*
 * A serializable latitude and longitude in signed decimal degrees, with helpers that turn it into
 * screen pixels and degree-minute-second text, and that build one from fixed-width
 * degree-and-minute text. The DMS accessors work on the absolute value and show the sign only
 * through LatState and LonState, where exactly 0 counts as W or S. StringToObject returns null
 * instead of throwing on any bad input.
 */
using System;

namespace TrackingController
{
	/// <summary>
	/// Summary description for Position.
	/// </summary>
	[Serializable]
	public class Position
	{
		private double latitude;
		private double longitude;

		public Position(double lat, double lon)
		{
			latitude = lat;
			longitude = lon;
		}

		public double Latitude
		{
			get { return  latitude; }
			set { latitude = value; }
		}

		public double Longitude
		{
			get { return longitude; }
			set { longitude = value; }
		}

		/// <summary>
		/// Y uses offset minus latitude because screen Y grows downward; adding 0.5 before the int
		/// cast rounds, so with scale 100 and offset 0 a longitude of 10.256 gives X 1026.
		/// </summary>
		public System.Drawing.Point ToPoint(double dScaleX,double dScaleY, double dLatOffset, double dLonOffset)
		{
			int iPointX = (int)((Longitude - dLonOffset) * dScaleX + 0.5);
			int iPointY = (int)((dLatOffset - Latitude) * dScaleY + 0.5);
			return new System.Drawing.Point(iPointX,iPointY);
		}

		// Degrees, minutes and seconds all come from one rounded count of seconds, so they stay
		// normalised (10.1 is 10 6' 00", never 10 5' 60").
		private static int Seconds(double degrees)
		{
			return (int)(Math.Abs(degrees) * 3600 + 0.5);
		}

		public int LonDegree()
		{
			return Seconds(longitude) / 3600; 
		}

		public int LonMin() 
		{
			return Seconds(longitude) / 60 % 60;
		}

		public int LonSec() 
		{
			return Seconds(longitude) % 60; 
		}

		public string LonState()
		{
			if(longitude > 0)
				return "E";
			else
				return "W";
		}
		public int LatDegree()
		{
			return Seconds(latitude) / 3600;
		}

		public int LatMin()
		{
			return Seconds(latitude) / 60 % 60;
		}

		public int LatSec() 
		{
			return Seconds(latitude) % 60; 
		}

		public string LatState()
		{
			if(latitude > 0)
				return "N";
			else
				return "S";
		}

		/// <summary>
		/// For 10.1 this gives "Lon 10 6' 00" E"; a non-zero minute or second is printed without
		/// padding, and only a zero becomes "00".
		/// </summary>
		public string LonString()
		{
			string lonStr;
			lonStr = "Lon " + Convert.ToString(LonDegree()) + " ";
			if(LonMin() > 0)
				lonStr = lonStr + Convert.ToString(LonMin()) + "' ";
			else
				lonStr = lonStr + "00' ";

			if(LonSec() > 0)
				lonStr = lonStr + Convert.ToString(LonSec()) + "\" ";
			else
				lonStr = lonStr + "00\" "; 
			lonStr = lonStr + LonState(); 

			return lonStr;
		}

		public string LatString()
		{
			string latStr;
			latStr = "Lat " + Convert.ToString(LatDegree()) + " ";
			if(LatMin() > 0)
				latStr = latStr + Convert.ToString(LatMin()) + "' ";
			else
				latStr = latStr + "00' ";
			if(LatSec() > 0)
				latStr = latStr + Convert.ToString(LatSec()) + "\" ";
			else
				latStr = latStr + "00\" ";
			latStr = latStr + LatState(); 

			return latStr;

		}

		public static Position StringToObject(string latStr, string lonStr)
		{
			double lat;
			double lon;

			// Latitude text needs at least 8 characters (two degree digits, five minute
			// characters, one hemisphere character), and longitude text needs 9 because it has
			// three degree digits.
			if(latStr == null || lonStr == null || latStr.Length < 8 || lonStr.Length < 9)
				return null;

			string latState = latStr.Substring(7,1);
			string lonState = lonStr.Substring(8,1);

			if(latStr == null || lonStr == null || !((latState == "N" ||latState == "S" || latState == "'" || latState == ",") && (lonState == "E" || lonState == "W" || lonState == "(" || lonState == ")")))
				return null;

			try
			{
				// Example: "4807.03N" gives 48 + 7.03/60 ≈ 48.117 and "01131.00E" gives 11 +
				// 31.00/60 ≈ 11.517; a non-numeric field throws here and yields null.
				lat = Convert.ToDouble(latStr.Substring(0,2)) + Convert.ToDouble(latStr.Substring(2,5))/60;
				lon = Convert.ToDouble(lonStr.Substring(0,3)) + Convert.ToDouble(lonStr.Substring(3,5))/60;
			}
			catch(Exception)
			{
				return null;
			}

			// The range is checked before the sign is applied, so it bounds magnitudes; S or ','
			// then negates latitude, and W or ')' negates longitude.
			if(lat > 90 || lat < 0 || lon > 180 || lon < 0)
				return null;

			if(latState == "S" || latState == "," )
				lat = -lat;
			if(lonState == "W" || lonState == ")")
				lon = -lon;

			return new Position(lat,lon);
		}

	}
}
