/*
 * Reads a map file in one pass: first a 256-byte header with the type, title, bounds and two
 * record counts, then that many 10-byte vector records grouped into lines, then the 44-byte label
 * records. Any failure is shown in a message box and swallowed, so the constructor returns with
 * whatever was parsed before the error.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;


namespace tools
{
	public class VectorMap
	{
		public string m_type;
		public string m_title;
		public double m_top;
		public double m_bottom;
		public double m_left;
		public double m_right;

		public ArrayList m_lines;
		public ArrayList m_labels;

		#region -------------------------------------

		public VectorMap(string Filename)
		{
			m_lines = new ArrayList();
			m_labels = new ArrayList();
			ProcessFile(Filename);
		}

		private void ProcessFile(string Filename)
		{
			FileStream file_stream = File.Open(Filename,FileMode.Open,FileAccess.Read,FileShare.Read);
			try
			{
				byte[] Vector = new byte[256];
				int len = file_stream.Read(Vector,0,256);
				// The thrown exception lands in the catch below, which shows a second message and
				// leaves the lists empty and the header fields unset.
				if(len < 256)
				{
					MessageBox.Show(Filename + " is not APRS's Map file");
					throw new Exception();
				}

				char[] t_array = new char[4];
				for(int j=0; j<4; j++)
					t_array[j] = Convert.ToChar(Vector[j]);
			
				m_type = new string(t_array);

				char[] ch_array = new char[32];
				for(int j=40; j<72; j++)
				{
					if(Vector[j] == 0) 
						ch_array[j-40] = ' ';
					else
						ch_array[j-40] = Convert.ToChar(Vector[j]);
				}
	      	
				m_title = new string(ch_array);
				m_title = m_title.Trim();

				m_left = (Vector[84] * 0x1000000 + Vector[85] * 0x10000 + Vector[86] * 0x100 + Vector[87] - 6480000.0)/36000.0;
				m_right = (Vector[88] * 0x1000000 + Vector[89] * 0x10000 + Vector[90] * 0x100 + Vector[91] - 6480000.0)/36000.0;
				m_top = (3240000.0 - (Vector[92] * 0x1000000 + Vector[93] * 0x10000 + Vector[94] * 0x100 + Vector[95]))/36000.0;
				m_bottom = (3240000.0 - (Vector[96] * 0x1000000 + Vector[97] * 0x10000 + Vector[98] * 0x100 + Vector[99]))/36000.0;

				// Both counts are big-endian 32-bit values, at bytes 108 and 112.
				long num_vector = Vector[108] * 0x1000000 + Vector[109] * 0x10000 + Vector[110] * 0x100 + Vector[111];
				long num_label = Vector[112] * 0x1000000 + Vector[113] * 0x10000 + Vector[114] * 0x100 + Vector[115];

				MapLineEntry aLine = null;

				for(int i=0; i<num_vector; i++)
				{
					byte[] aData= new byte[10];
					file_stream.Read(aData,0,10);
					// A record with 0xff in byte 0 closes the current line and starts a new one,
					// and that record also becomes the new line's first point. Records before the
					// first such marker are dropped.
					if(aData[0] == 0xff)
					{
						if(aLine != null)
							m_lines.Add(aLine);
						aLine = new MapLineEntry(aData[1]);
					}

					if(aLine != null)
						aLine.addPoint(new MapPointEntry(aData));

					// The final line has no marker after it, so it is stored on the last
					// iteration.
					if((i == num_vector -1) && (aLine != null))
						m_lines.Add(aLine);
				}

				for( int i=0; i< num_label; i++)
				{
					byte[] aData= new byte[44];
					len = file_stream.Read(aData,0,44);
					// A short read at end of file skips the label instead of parsing a partial
					// record.
					if(len == 44)
						m_labels.Add(new MapLabelEntry(aData));
				}

			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString());
			}
			finally
			{
				file_stream.Close();
			}
		}
		#endregion
	}
}
