using System.Drawing.Drawing2D;
using Infragistics.UltraChart.Shared.Events;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Specifies the appearance of the lines of a line chart.
	/// </summary>
	public class LineChartAppearance : ChartTypeAppearance
	{
		#region Members

		private const int DefaultThickness = 2;

		private DashStyle drawStyle = DashStyle.Solid;
		private LineCap startStyle = LineCap.Flat;
		private LineCap endStyle = LineCap.Flat;
		private bool midPointAnchors;
		private NullHandling nullHandling = NullHandling.Interpolate;
		private int thickness = DefaultThickness;

		#endregion Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LineChartAppearance"/> class with default properties.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		public LineChartAppearance( IChartComponent component ) : base( component ) { }

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the dash style of the line.
		/// </summary>
		public DashStyle DrawStyle
		{
			get { return this.drawStyle; }
			set { this.drawStyle = value; this.UpdateAll( false, true ); }
		}

		/// <summary>
		/// Gets or sets the cap drawn at the start of the line.
		/// </summary>
		public LineCap StartStyle
		{
			get { return this.startStyle; }
			set { this.startStyle = value; this.UpdateAll( false, true ); }
		}

		/// <summary>
		/// Gets or sets the cap drawn at the end of the line.
		/// </summary>
		public LineCap EndStyle
		{
			get { return this.endStyle; }
			set { this.endStyle = value; this.UpdateAll( false, true ); }
		}

		/// <summary>
		/// Gets or sets whether an anchor is drawn at each data point of the line.
		/// </summary>
		public bool MidPointAnchors
		{
			get { return this.midPointAnchors; }
			set { this.midPointAnchors = value; this.UpdateAll( false, true ); }
		}

		/// <summary>
		/// Gets or sets how a missing data value is plotted.
		/// </summary>
		public NullHandling NullHandling
		{
			get { return this.nullHandling; }
			set { this.nullHandling = value; this.UpdateAll( true, true ); }
		}

		/// <summary>
		/// Gets or sets the thickness of the line, in pixels.
		/// </summary>
		public int Thickness
		{
			get { return this.thickness; }
			set { this.thickness = value; this.UpdateAll( false, true ); }
		}

		#endregion Properties

		#region Reset methods

		/// <summary>Resets <see cref="DrawStyle"/> to its default value.</summary>
		public void ResetDrawStyle( ) { this.DrawStyle = DashStyle.Solid; }

		/// <summary>Resets <see cref="StartStyle"/> to its default value.</summary>
		public void ResetStartStyle( ) { this.StartStyle = LineCap.Flat; }

		/// <summary>Resets <see cref="EndStyle"/> to its default value.</summary>
		public void ResetEndStyle( ) { this.EndStyle = LineCap.Flat; }

		/// <summary>Resets <see cref="MidPointAnchors"/> to its default value.</summary>
		public void ResetMidPointAnchors( ) { this.MidPointAnchors = false; }

		/// <summary>Resets <see cref="NullHandling"/> to its default value.</summary>
		public void ResetNullHandling( ) { this.NullHandling = NullHandling.Interpolate; }

		/// <summary>Resets <see cref="Thickness"/> to its default value.</summary>
		public void ResetThickness( ) { this.Thickness = DefaultThickness; }

		#endregion Reset methods
	}
}
