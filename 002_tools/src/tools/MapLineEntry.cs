/*
 * Holds one polyline's points together with the pen and optional fill brush used to draw it; each
 * added point restyles both.
 */
using System.Drawing;
using System.Collections;

namespace tools
{
	public class MapLineEntry
	{
		public MapLineEntry(byte aByte)
		{
			// The low bit of the style byte picks a width of 1 or 2.
			float penWidth = (aByte & 0x01) +1;
			m_pen = new Pen(Color.Black,penWidth);
			m_brush = null;
			m_points = new ArrayList();
		}
		public Brush Brush
		{
			get{return m_brush;}
			set{m_brush = value;}
		}
		public Pen Pen
		{
			get{return m_pen;}
			set{m_pen = value;}
		}
		public ArrayList getPoints()
		{
			return m_points;
		}
		public void addPoint(MapPointEntry aPoint)
		{
			// Each point overwrites the pen colour and the brush, so the last point added decides
			// both. The old brush is disposed before it is replaced.
			m_pen.Color = aPoint.Color;
			if(m_brush != null)
				m_brush.Dispose();
			if(aPoint.IsNormalLine == true)
				m_brush = null; 
			else
				m_brush = new SolidBrush(aPoint.BrushColor);
			
			m_points.Add(aPoint);
		}

		private ArrayList m_points;
		private Pen m_pen = null;
		private Brush m_brush = null;
	}
}
