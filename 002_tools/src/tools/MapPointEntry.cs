/*
 * Decodes one 10-byte vector record into a position, a line colour and, unless byte 1 is zero, a
 * fill colour that MapLineEntry turns into a brush.
 */
using System.Drawing;

namespace tools
{
	public class MapPointEntry
	{
		public MapPointEntry(byte[] aVector)
		{
			m_isNormalLine = false;

			int	fillCode = aVector[1];

			// A zero fill code leaves m_brushColor at its default, and the point is drawn as a
			// plain line.
			if(fillCode == 0)
			{
				m_isNormalLine = true;
			}
			else
			{
				// Fill codes outside 0x80..0x8f fall back to 0x80, so 0x85 stays as it is and 0x20
				// becomes 0x80.
				if((fillCode < 0x80) || (fillCode > 0x8f))
				{
					fillCode = 0x80;
				}

				m_brushColor = TrackingController.MyColor.color(fillCode);
			}
			double longitude = ((aVector[2] * 0x1000000 + aVector[3] * 0x10000 + aVector[4] * 0x100 + aVector[5] - 6480000.0)/36000.0);
			// Latitude counts down from 90: raw 0 gives 90, raw 3240000 gives 0, and larger raw
			// values give negative latitudes.
			double latitude = (3240000.0 - (aVector[6] * 0x1000000 + aVector[7] * 0x10000 + aVector[8] * 0x100 + aVector[9]))/36000.0;
			m_location = new TrackingController.Position(latitude, longitude);
			m_color = TrackingController.MyColor.color(aVector[0]);
		}
		public bool IsNormalLine
		{
			get{return m_isNormalLine;}
			set{m_isNormalLine = value;}
		}
		public Color BrushColor
		{
			get{return m_brushColor;}
			set{m_brushColor = value;}
		}
		public Color Color
		{
			get{return m_color;}
			set{m_color = value;}
		}
		public TrackingController.Position Position
		{
			get{return m_location;}
			set{m_location = value;}
		}
		private bool m_isNormalLine;
		private Color m_brushColor;
		private Color m_color;
		private TrackingController.Position m_location;
	}
}
