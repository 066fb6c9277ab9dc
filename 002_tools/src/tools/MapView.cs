/*
 * Shows tracked objects over a map background inside an MDI child window. The background is either
 * a raster image file with a linear degree-to-pixel mapping, or a ".map" vector file that
 * setBackground renders through vectorToBitmap into a bitmap the size of the client area. The
 * fields m_scaleX, m_scaleY, m_currentZoom, m_latOffset and m_lonOffset together define that
 * mapping. Painting and vector rendering apply it, and the mouse handlers invert it. OnPaint reads
 * Controller.WorkDir, so Controller must be set before the first paint.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using TrackingController;

namespace tools
{
	/// <summary>
	/// Map window showing tracked objects on a raster or vector map.
	/// </summary>
	public class MapView : System.Windows.Forms.Form
	{
		private String m_imageFile;
		private Image m_background=null;
		private VectorMap m_vectorMap=null;
		private System.ComponentModel.Container components = null;
		private Controller m_controller=null;

		/// <summary>
		/// Pixels per degree at zoom 1. The mouse handlers invert the mapping as lat = m_latOffset
		/// - y/(m_currentZoom*m_scaleY) and lon = m_lonOffset + x/(m_currentZoom*m_scaleX).
		/// </summary>
		private double m_scaleX=0;
		private double m_scaleY=0;
		/// <summary>
		/// Raster zoom steps multiply or divide this by 1.2, and vector zoom steps by 2.
		/// </summary>
		private double m_currentZoom=1;
		/// <summary>
		/// Latitude at the top edge and longitude at the left edge of the drawn map.
		/// </summary>
		private double m_latOffset=0;
		private double m_lonOffset=0;
		/// <summary>
		/// When true, the next vectorToBitmap refits the scale to the client area and recentres the
		/// map. LoadImage and ZoomHome set it.
		/// </summary>
		private bool m_resetDrawOffset=true;
		/// <summary>
		/// Vector zoom steps centre on this position. It is set by a mouse click or by a vector
		/// refit.
		/// </summary>
		private Position m_capturePos=null;
		
		
		public MapView(mainform parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.MdiParent=parent;
			this.SetStyle(ControlStyles.ResizeRedraw|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer,true);
		}
		/// <summary>
		/// Treats the file as a vector map when ".map" or ".MAP" occurs after the first character.
		/// Any exception shows a message box and clears both backgrounds. If the vector render
		/// returns null, reading m_background.Size throws, so the catch discards that map too.
		/// </summary>
		public void LoadImage(String imagefile)
		{
			m_resetDrawOffset=true;
			try
			{
				if(imagefile.IndexOf(".map")>0 || imagefile.IndexOf(".MAP")>0)
				{
					if (m_vectorMap!=null)
						m_vectorMap=null;
					m_vectorMap=new VectorMap(imagefile);
					setBackground();
				}
				else
				{
					m_vectorMap=null;
					if(m_background!=null)
						m_background.Dispose();
					m_background=null;
					m_background=Image.FromFile(imagefile);
				}
				this.AutoScroll=true;
				this.AutoScrollMinSize = m_background.Size;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				m_background=null;
				m_vectorMap=null;
			}
		}
		/// <summary>
		/// Sets the raster mapping only; vector maps get their scale from vectorToBitmap. For
		/// example, an 1800x900 image with bounds 90, -180, 180, -90 gives 1800/360 = 5 and 900/180
		/// = 5 pixels per degree.
		/// </summary>
		public void LoadImage(String imagefile,double top,double left,double right,double bottom)
		{
			this.LoadImage(imagefile);
			if(m_vectorMap==null && m_background!=null)
			{
				if(right-left>0 && top-bottom>0)
				{
					// Pixels per degree. Top is the north edge, so it must exceed bottom.
					m_scaleX=m_background.Width/(right-left);
					m_scaleY=m_background.Height/(top-bottom);
					
					m_latOffset=top;
					m_lonOffset=left;

					m_currentZoom=1;
				}
				else
				{
					// With empty or inverted bounds, the image is assumed to cover the whole
					// world.
					m_scaleX=m_background.Width/360.0;
					m_scaleY=m_background.Height/180.0;
					m_latOffset=90;
					m_lonOffset=-180;
					m_currentZoom=1;
				}
			}
		}
		public TrackingController.Controller Controller
		{
			get{return m_controller;}
			set{m_controller=value;}
		}
		public String ImageFile
		{
			get{ return m_imageFile;}
			set{m_imageFile=value;}
		}
		public Image Image{
			get {return m_background;}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(600, 301);
			this.Name = "MapView";
			this.Text = "MapView";
			this.MouseDown+=new MouseEventHandler(MouseDownHandler);
			this.Load += new System.EventHandler(this.MapView_Load);
			this.MouseMove+=new MouseEventHandler(MouseMoveHandler);
		}
		#endregion
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g=e.Graphics;
			
			
			string worldFile=System.IO.Path.Combine(Controller.WorkDir,"earthEquidistant.gif");
			// The comparison with worldFile stops the fallback load from being retried on every
			// paint after it has failed once.
			if(m_background==null && m_imageFile!=worldFile)
			{
				// A missing background is replaced lazily at paint time with the equidistant world
				// map in the controller's work directory. If that cannot be read either, the error
				// is shown once and the view stays empty.
				m_imageFile=worldFile;
				this.LoadImage(m_imageFile,90,-180,180,-90);
			}
			if(m_background==null)
				return;
			// AutoScrollPosition is zero or negative, so scrolling shifts the image up and left.
			g.DrawImage(m_background,this.AutoScrollPosition.X,this.AutoScrollPosition.Y,m_background.Width,m_background.Height);
			TrackeeServant t=null;
			// Remote calls add and remove trackees while this loop runs.
			lock(Controller.Trackees.SyncRoot)
			for(int i=0;i<Controller.Trackees.Count;i++)
				if (Controller.Trackees[i]!=null)
				{
					t=(TrackeeServant)Controller.Trackees[i];
					if (t.Position!=null)
					{
						SolidBrush b1=new SolidBrush(t.Color);
						// Uses the same mapping as the mouse handlers, then adds the scroll
						// offset. The 6x6 dot has its top-left corner at that point, and the label
						// starts 5 pixels further right and down.
						Point p=t.Position.ToPoint(m_currentZoom*m_scaleX,m_currentZoom*m_scaleY,m_latOffset,m_lonOffset);
						p.Offset(this.AutoScrollPosition.X,this.AutoScrollPosition.Y);
						SolidBrush b2=new SolidBrush(t.LabelColor);
						g.FillEllipse(b1,p.X,p.Y,6,6);
						g.DrawString(t.Label,t.Font,b2,p.X+5,p.Y+5);
						b1.Dispose();
						b2.Dispose();
					}
				}
			
				// The current tracker's position is written to the parent's status bar on every
				// repaint.
				if(Controller.CurrentTracker!=null)
				{
					((mainform)this.MdiParent).statusBarPanel5.Text=Controller.CurrentTracker.ID+": "+
						Controller.CurrentTracker.Position.LatString();
					((mainform)this.MdiParent).statusBarPanel6.Text=Controller.CurrentTracker.ID+": "+
						Controller.CurrentTracker.Position.LonString();
				}
		}
		protected override void OnResize(EventArgs e)
		{
			// Only a vector map is re-rendered to fit the new size. A raster image keeps its size
			// and is scrolled instead.
			if(m_vectorMap!=null)
				setBackground();
			base.OnResize (e);
		}



		/// <summary>
		/// For a vector map, the offsets put the captured position half of the map's extent,
		/// divided by the new zoom, from the top-left corner. For example, with a map 10 degrees
		/// wide at zoom 2, m_lonOffset = captured longitude - 10/4.
		/// </summary>
		public void ZoomOut()
		{
			if(m_vectorMap!=null)
			{
				m_currentZoom=m_currentZoom/2;
				m_latOffset=m_capturePos.Latitude-(m_vectorMap.m_bottom-m_vectorMap.m_top)/(2*m_currentZoom);
				m_lonOffset=m_capturePos.Longitude-(m_vectorMap.m_right-m_vectorMap.m_left)/(2*m_currentZoom);
				this.setBackground();
			}
			else if(m_background!=null)
			{
				// Each raster step resamples the current bitmap rather than the file, with sizes
				// truncated (1000 becomes 833). ZoomHome reloads the file to get the original
				// pixels back.
				m_currentZoom/=1.2;
				Image old=m_background;
				m_background=new Bitmap(m_background,(int)(m_background.Width/1.2),(int)(m_background.Height/1.2));
				old.Dispose();
				this.AutoScrollMinSize = m_background.Size;
			}
			Invalidate();
		}
		
		public void ZoomIn()
		{
			if(m_vectorMap!=null)
			{
				// Same centring rule as ZoomOut, with the zoom doubled.
				m_currentZoom=m_currentZoom*2;
				m_latOffset=m_capturePos.Latitude-(m_vectorMap.m_bottom-m_vectorMap.m_top)/(2*m_currentZoom);
				m_lonOffset=m_capturePos.Longitude-(m_vectorMap.m_right-m_vectorMap.m_left)/(2*m_currentZoom);
				this.setBackground();
			}
			else if(m_background!=null)
			{
			m_currentZoom*=1.2;
			Image old=m_background;
			m_background=new Bitmap(m_background,(int)(m_background.Width*1.2),(int)(m_background.Height*1.2));
			old.Dispose();
			this.AutoScrollMinSize = m_background.Size;
			}
			Invalidate();

		}
		/// <summary>
		/// For a raster, this reloads the file named by ImageFile at zoom 1. The earlier scale and
		/// offsets stay valid because the image returns to its original size.
		/// </summary>
		public void ZoomHome()
		{
			if(m_vectorMap!=null)
			{
				m_resetDrawOffset=true;
				this.setBackground();
			}
			else
			{
				m_currentZoom=1;
				this.LoadImage(m_imageFile);
			}
			Invalidate();
		}
		private void MouseMoveHandler(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.X >this.ClientRectangle.Left)
				if (e.X < this.ClientRectangle.Right)
					if(e.Y>this.ClientRectangle.Top)
						if(e.Y<this.ClientRectangle.Bottom)
						{
							// Worked example: scale 5, zoom 1, offsets 90 and -180, no scrolling,
							// cursor at (900,450). This gives lat 90-450/5 = 0 and lon -180+900/5
							// = 0. The strict comparisons leave out the client edge pixels.
							Position pos=new Position((m_latOffset-(e.Y-this.AutoScrollPosition.Y)/(m_currentZoom*m_scaleY)),
								(m_lonOffset+(e.X-this.AutoScrollPosition.X)/(m_currentZoom*m_scaleX)));
							((mainform)this.MdiParent).statusBarPanel1.Text=pos.LatString();
							((mainform)this.MdiParent).statusBarPanel2.Text=pos.LonString();
						}
		}
		 private void MouseDownHandler(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.X >this.ClientRectangle.Left)
				if (e.X < this.ClientRectangle.Right)
					if(e.Y>this.ClientRectangle.Top)
						if(e.Y<this.ClientRectangle.Bottom)
						{
							// The captured position is used as the centre by the next vector
							// ZoomIn or ZoomOut.
							double lat=m_latOffset-(e.Y-this.AutoScrollPosition.Y)/(m_currentZoom*m_scaleY);
							double lon=m_lonOffset+(e.X-this.AutoScrollPosition.X)/(m_currentZoom*m_scaleX);
							m_capturePos=new Position(lat,lon);
							((mainform)this.MdiParent).statusBarPanel3.Text="Capture Position "+m_capturePos.LatString();
							((mainform)this.MdiParent).statusBarPanel4.Text="Capture Position "+m_capturePos.LonString();
						}
			

		}
		/// <summary>
		/// Returns null for an empty client area or a map with zero width or height. Only
		/// setBackground calls it, after checking that m_vectorMap is not null.
		/// </summary>
		public Image vectorToBitmap()
		{
			if(this.ClientSize.Width<=0 || this.ClientSize.Height<=0)
				return null;
		
			Image map  =  new Bitmap(this.ClientSize.Width,this.ClientSize.Height);
			
			Graphics graph = Graphics.FromImage(map);
			graph.FillRectangle(Brushes.White,0,0,this.ClientSize.Width,this.ClientSize.Height);

	
			if(m_vectorMap.m_right==m_vectorMap.m_left || m_vectorMap.m_top==m_vectorMap.m_bottom)
			{
				graph.Dispose();
				map.Dispose();
				return null;
			}
		
			if(m_resetDrawOffset)
			{
				// Both axes use the smaller absolute scale so that the whole map fits without
				// distortion. For example, a 600x300 client and a 60x20 degree map give 10 and 15,
				// so the scale is 10.
				double scalex=this.ClientSize.Width/(m_vectorMap.m_right-m_vectorMap.m_left);
				double scaley=this.ClientSize.Height/(m_vectorMap.m_bottom-m_vectorMap.m_top);
				double scale=Math.Min(Math.Abs(scalex),Math.Abs(scaley));
				m_scaleX=scale;
				m_scaleY=scale;
				m_currentZoom=1;
				double lat=m_vectorMap.m_top+(m_vectorMap.m_bottom-m_vectorMap.m_top)/2;
				double lon=m_vectorMap.m_left+(m_vectorMap.m_right-m_vectorMap.m_left)/2;
				m_capturePos=new Position(lat,lon);
			
				m_latOffset=m_vectorMap.m_top;
				m_lonOffset=m_vectorMap.m_left;
				m_resetDrawOffset=false;
			}
			foreach (MapLineEntry l in m_vectorMap.m_lines)
			{
				int nSize=l.getPoints().Count;
				// Without a brush, or with filling turned off on the parent, segments are drawn
				// between consecutive points. Otherwise the points form one closed path, filled
				// with the winding rule and then outlined.
				if(l.Brush==null || !((mainform)this.MdiParent).isFillObject)
				{
					for(int i=0;i<nSize-1;i++)
					{
						MapPointEntry p1=(MapPointEntry)l.getPoints()[i];
						Point p=p1.Position.ToPoint(m_currentZoom*m_scaleX,m_currentZoom*m_scaleY,m_latOffset,m_lonOffset);
						Point p3=((MapPointEntry)l.getPoints()[i+1]).Position.ToPoint(m_currentZoom*m_scaleX,
							m_currentZoom*m_scaleY,m_latOffset,m_lonOffset);
						graph.DrawLine(l.Pen,p,p3);
					}
				}
				else
				{
					GraphicsPath path=new GraphicsPath(FillMode.Winding);
					path.StartFigure();
					for(int i=0;i<nSize-1;i++)
					{
						MapPointEntry p1=(MapPointEntry)l.getPoints()[i];
						
						Point p=p1.Position.ToPoint(m_currentZoom*m_scaleX,m_currentZoom*m_scaleY,m_latOffset,m_lonOffset);
						Point p3=((MapPointEntry)l.getPoints()[i+1]).Position.ToPoint(m_currentZoom*m_scaleX,
							m_currentZoom*m_scaleY,m_latOffset,m_lonOffset);
						path.AddLine(p,p3);
					}
					path.CloseFigure();
					if(l.Brush!=null)
						graph.FillPath(l.Brush,path);
					graph.DrawPath(l.Pen,path);
				}
			}
			if(((mainform)this.MdiParent).displayLabel || ((mainform)this.MdiParent).displaySymbol)
			{
				Font fnt=new Font("Arial Narrow",7);
				foreach(MapLabelEntry l1 in m_vectorMap.m_labels)
				{
					{
						if((!((mainform)this.MdiParent).displayLabel && !l1.isSymbol) 
							||(!((mainform)this.MdiParent).displaySymbol && l1.isSymbol))
							continue;
						// In vector mode m_scaleX and m_scaleY hold the same fitted scale, so
						// m_scaleX serves for both axes here.
						Point p=l1.m_location.ToPoint(m_scaleX*m_currentZoom,m_scaleX*m_currentZoom,m_latOffset,
							m_lonOffset);
						// Labels appear when their magnitude exceeds 256/zoom - 1, or is 0. For
						// example, the threshold is 255 at zoom 1, 127 at zoom 2 and 0 at zoom
						// 256, so deeper zoom shows more labels.
						int nMag=(int)(256/m_currentZoom-1);
						// Only labels whose anchor lies strictly inside the client area are drawn.
						if(p.X>0)
							if((p.X<this.ClientSize.Width) && (p.Y>0))
								if((p.Y<this.ClientSize.Height))
								{
                            if((l1.m_mag>nMag || l1.m_mag==0))
							{
								SolidBrush b=new SolidBrush(l1.m_color);
								if(l1.isSymbol)
								{
									graph.FillEllipse(Brushes.Red,p.X,p.Y,6,6);
									// Centres the symbol text under the dot, assuming about 6
									// pixels per character.
									int x=p.X-(l1.m_text.Length*6)/2;
									int y=p.Y+5;
									graph.DrawString(l1.m_text,fnt,b,x,y);
								}
								else
									graph.DrawString(l1.m_text,fnt,b,
										p.X,p.Y);
								b.Dispose();
							}
							}
					
					}
				}
				fnt.Dispose();
			}
			graph.Dispose();
			return map;
		}
		
		/// <summary>
		/// Saves the current background, which may be a rendered vector map or a resized raster.
		/// Types match only in all upper or all lower case, so a mixed-case value such as "Png"
		/// falls back to BMP.
		/// </summary>
		public void SaveImage(string FileName, string FileType)
		{
			System.Drawing.Imaging.ImageFormat format;
			if (FileType=="GIF" || FileType=="gif")
				format=System.Drawing.Imaging.ImageFormat.Gif;
			else if(FileType=="JPG" || FileType=="jpg" || FileType=="JPEG" || FileType=="jpeg")
				format=System.Drawing.Imaging.ImageFormat.Jpeg;
			else if(FileType=="PNG" || FileType=="png")
				format=System.Drawing.Imaging.ImageFormat.Png;
			else if(FileType=="TIFF" || FileType=="tiff")
				format=System.Drawing.Imaging.ImageFormat.Tiff;
			else if(FileType=="EMF" || FileType=="emf")
				format=System.Drawing.Imaging.ImageFormat.Emf;
			else if(FileType=="WMF" || FileType=="wmf")
				format=System.Drawing.Imaging.ImageFormat.Wmf;
			else
				format=System.Drawing.Imaging.ImageFormat.Bmp;
			m_background.Save(FileName,format);
		}
		/// <summary>
		/// The old bitmap is disposed only after its replacement exists. A null render leaves the
		/// background null, and OnPaint then draws nothing.
		/// </summary>
		public void setBackground()
		{
			if(m_vectorMap==null)
				return;
			Image old=m_background;
			m_background=vectorToBitmap();
			if(old!=null)
				old.Dispose();
		}
		private void MapView_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
