/*
 * Maps an integer color code to a fixed System.Drawing.Color through one switch, with no state
 * kept between calls. Codes 0 to 26, 32 and 128 to 143 have their own entries, and every other
 * value, negative ones included, falls through to black. Several codes share a color, so a Color
 * cannot be mapped back to a single code.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Drawing;

namespace TrackingController
{
	public class MyColor
	{
		/// <summary>
		/// Each call only evaluates the switch: code 2 gives DarkGreen just like code 0, and codes
		/// 16 to 19 all give Black.
		/// </summary>
		public static Color color(int iColorType)
		{
			Color color;
			switch (iColorType)
			{
				case  0: color = Color.DarkGreen;break;
				case  1: color = Color.Purple;break;
				case  2: color = Color.DarkGreen;break;
				case  3: color = Color.Cyan;break;         
				case  4: color = Color.Brown;break;
				case  5: color = Color.Plum;break;
				case  6: color = Color.Orange;break;
				case  7: color = Color.DarkGray;break;  
				case  8: color = Color.Black;break;
				case  9: color = Color.Blue;break;
				case 10: color = Color.LightGreen;break;
				case 11: color = Color.MediumOrchid;break;  
				case 12: color = Color.Red;break;
				case 13: color = Color.Magenta;break;      
				case 14: color = Color.Yellow;break;
				case 15: color = Color.White;break;
				case 16:
				case 17:
				case 18:
				case 19: color = Color.Black;break;
				case 20: color = Color.Silver;break;       
				case 21: color = Color.DeepPink;break;    
				case 22: color = Color.MediumOrchid;break;  
				case 23: color = Color.LightBlue;break;    
				case 24: color = Color.Purple;break;       
				case 25: color = Color.SandyBrown;break;
				case 26: color = Color.SteelBlue;break;    
				case 32: color = Color.White;break;
				case 128:
				case 129: color = Color.LightGray;break;    
				case 130: color = Color.OrangeRed;break;
				case 131: color = Color.Yellow;break;       
				case 132: color = Color.SpringGreen;break;  
				case 133: color = Color.DodgerBlue;break;   
				case 134: color = Color.Cyan;break;         
				case 135: color = Color.Fuchsia;break;       
				case 136: color = Color.White;break;
				case 137: color = Color.DarkOrange;break;    
				case 138: color = Color.Cyan;break;
				case 139: color = Color.SandyBrown;break;     
				case 140: color = Color.Fuchsia;break;       
				case 141: color = Color.GreenYellow;break;  
				case 142: color = Color.LightGray;break;     
				case 143: color = Color.LightYellow;break;

				// Covers the gaps such as 27 to 31 and 33 to 127, so an unknown code draws in
				// black instead of throwing.
				default:  color =  Color.Black;break;
			}

			return color;
		}
	}
}
