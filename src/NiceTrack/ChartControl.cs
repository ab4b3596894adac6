/*
 * Plots integer readings as a red line over a light-gray grid inside a PictureBox. AddReading
 * appends to a shared ArrayList, trims it to bufferLimit when wrapping is on, and invalidates the
 * control. OnPaint then calls Render, which recomputes every scale from the current size and data
 * on each paint. Resizing forces an immediate repaint so the grid follows the new size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace NiceTrack
{
	public class ChartControl : PictureBox
	{
		private int xMargin = 4;
		private int yMargin = 4;
		private int xMin = 0;
		private int yMin = 0;
		private int xMax = 100;
		private int yMax = 100;
		private int xNumTicks = 20;
		private int yNumTicks = 10;

		private int bufferLimit = 20;
		private bool wrapX = false;

		/// <summary>
		/// Holds boxed int readings in arrival order; Render and maxArray cast each item to int, so
		/// any other type assigned through Data throws while painting.
		/// </summary>
		private ArrayList data = new ArrayList();

		public ChartControl()
		{
		}
		#region Protected overrides

		public void AddReading( int value )
		{
			data.Add( value );

			if ( wrapX )
			{
				// With wrapping on, the oldest readings are dropped until at most bufferLimit
				// remain; with a limit of 20, a 21st reading removes index 0.
				while ( data.Count > bufferLimit )
					data.RemoveAt( 0 );
			}

			Invalidate();
		}


		protected override void OnPaint(PaintEventArgs e) 
		{
			base.OnPaint (e);		// calls OnPaint(e) on Paint eventhandlers

			// renders the chart each time the control is painted
			Graphics g = e.Graphics ;
			Render(g) ;
		}

 
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			Invalidate() ;
			this.Refresh();

		}
		#endregion

		#region Private display routines

		private void Render(Graphics g)
		{
			// draw axes
			Pen p1 = new Pen( Color.Black );
			Pen p2 = new Pen( Color.LightGray );
			Pen pRed = new Pen( Color.Red );

			double dx = (Size.Width-xMargin*2)/(double)(xNumTicks);
			double dy = (Size.Height-yMargin*2)/(double)(yNumTicks);

			// grid
			int maxX = Size.Width-xMargin*2 + 2;
			for ( int i = 0; i <= xNumTicks; i++ )
			{
				int x = Convert.ToInt32(xMargin + dx * i );
				g.DrawLine( p2, x, YMargin, x, Size.Height-yMargin*2+2 );
				// After the loop maxX is the x of the last vertical line, so the horizontal lines
				// stop exactly there.
				maxX = x;
			}
			for ( int i = 0; i <= yNumTicks; i++ )
			{
				int y = Convert.ToInt32(yMargin + dy * i );
				g.DrawLine( p2, xMargin, y, maxX, y );
			}

			// x-axis
			g.DrawLine( p1, xMargin, Size.Height-yMargin, Size.Width-xMargin, Size.Height-yMargin );
			// y-axis
			g.DrawLine( p1, xMargin, yMargin, xMargin, Size.Height-yMargin );

			// draw data
			if ( data != null )
			{
				// get chart data max
				int dataMax = maxArray( data );

				// yMax only ever grows to fit the data; it is not lowered when large values later
				// leave the buffer.
				if ( dataMax > yMax )
				{
					// reset yMax
					yMax = dataMax;
				}

				// The x scale spans at least bufferLimit slots, so a short series fills only part
				// of the width. Example: width 208, xMargin 4, limit 20 and 10 readings give
				// xfactor 200/20 = 10, placing reading i at x = 4 + 10i.
				int dataRange = Math.Max( this.bufferLimit, data.Count );

				// draw data range max even if empty
				int i = 0;

				double xfactor = Convert.ToDouble(Size.Width-xMargin*2) / Convert.ToDouble(dataRange);
				double yfactor = Convert.ToDouble(Size.Height-yMargin*2) / Convert.ToDouble(yMax);
				int xx1 = 0;
				int yy1 = 0;


				// The first reading only seeds the line start; segments are drawn from the second
				// reading on, so a single reading draws nothing.
				if ( data.Count > 0 )
				{
					xx1 = Convert.ToInt32(i*xfactor) + xMargin;
					yy1 = Convert.ToInt32( (Size.Height-yMargin*1) - (int)data[i]*yfactor );
				}
				else
				{
					xx1 = xMargin;
					yy1 = Size.Height - yMargin;
				}
				i++;

				for ( ; i < data.Count; i++ )
				{
					int val = (int)data[i];
					int xx2 = Convert.ToInt32( i*xfactor ) + xMargin;
					int yy2 = Convert.ToInt32( (Size.Height-yMargin*1) - (val)*yfactor );

					g.DrawLine( pRed, xx1, yy1, xx2, yy2 );

					xx1 = xx2;
					yy1 = yy2;
				}
			}

			p1.Dispose();
			p2.Dispose();
			pRed.Dispose();
		}
		private int maxArray( ArrayList al )
		{
			// Starting at 0 means an empty list or all-negative readings yield 0.
			int max = 0;
			foreach ( int i in al )
			{
				if ( i > max )
					max = i;
			}
			return max;
		}
		private int minArray( ArrayList al )
		{
			// An empty list yields int.MaxValue.
			int min = int.MaxValue;
			foreach ( int i in al )
			{
				if ( i < min )
					min = i;
			}
			return min;
		}

		#endregion

		#region Public properties
		
		public ArrayList Data
		{
			get { return data; }
			set { data = value; }
		}

		public int XMargin
		{
			get { return xMargin; }
			set { xMargin = value; }
		}

		public int YMargin
		{
			get { return yMargin; }
			set { yMargin = value; }
		}

		public int YMin
		{
			get { return yMin; }
			set { yMin = value; }
		}

		public int YMax
		{
			get { return yMax; }
			set { yMax = value; }
		}

		public int XMin
		{
			get { return xMin; }
			set { xMin = value; }
		}

		public int XMax
		{
			get { return xMax; }
			set { xMax = value; }
		}

		/// <summary>
		/// Lowering this does not trim existing data until the next AddReading with wrapping on.
		/// </summary>
		public int BufferLimit
		{
			get { return bufferLimit; }
			set { bufferLimit = value; }
		}

		public bool WrapX
		{
			get { return wrapX; }
			set { wrapX = value; }
		}
		#endregion

	}
}
