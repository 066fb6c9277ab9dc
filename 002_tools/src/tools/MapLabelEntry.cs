/*
 * Decodes one 44-byte label record into text, a colour, an alignment byte, a 16-bit value and a
 * latitude/longitude position. When byte 12 is 0x24, the record is treated as a symbol with a
 * fixed colour index and a shorter text field.
 */
using System;
using System.Drawing;

namespace tools
{
	public class MapLabelEntry
	{
		public MapLabelEntry(byte[] aVector)
		{
			int colorIndex;
			// In the symbol layout the text starts at byte 15 and runs 29 bytes, so it ends at
			// byte 44, the end of the record.
			if(aVector[12] == 0x24)
			{

				isSymbol = true;

				colorIndex = 9;
				char[] buffer = new char[29];
				for(int i=0; i<29; i++)
				{
					if(aVector[i+15] == 0)
						buffer[i] = ' ';
					else
						buffer[i] = Convert.ToChar(aVector[i+15]);
				}

				m_text = new string(buffer);
				m_text = m_text.Trim();
			}
			else
			{
				// Dropping the high bit turns 0x8A into colour index 10.
				colorIndex = aVector[0] & 0x7f;

				char[] buffer = new char[32];
				for(int i=0; i<32; i++)
				{
					if(aVector[i+12] ==0)
						buffer[i] = ' ';
					else
						buffer[i] = Convert.ToChar(aVector[i+12]);
				}

				m_text = new string(buffer);
				m_text = m_text.Trim();
			}

			// This is a big-endian value: bytes 0x01 0x2C give 300.
			m_mag = aVector[10] * 256 + aVector[11];

			m_color = TrackingController.MyColor.color(colorIndex);
			m_alig = aVector[1];
			// There are 36000 raw units per degree, so raw 6480000 gives longitude 0 and raw 0
			// gives -180.
			double longitude = ((aVector[2] * 0x1000000 + aVector[3] * 0x10000 + aVector[4] * 0x100 + aVector[5] - 6480000.0)/36000.0);
			double latitude = (3240000.0 - (aVector[6] * 0x1000000 + aVector[7] * 0x10000 + aVector[8] * 0x100 + aVector[9]))/36000.0;
			m_location = new TrackingController.Position(latitude, longitude);
		}

		public Color m_color;
		public TrackingController.Position m_location;
		public int m_alig;
		public int m_mag;
		public string m_text;
		public bool isSymbol = false;

	}
}
