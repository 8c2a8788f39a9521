using Infragistics.UltraChart.Shared.Events;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Specifies the appearance of the columns of a column chart.
	/// </summary>
	public class ColumnChartAppearance : ChartTypeAppearance
	{
		#region Members

		private const int DefaultSeriesSpacing = 1;

		private int seriesSpacing = DefaultSeriesSpacing;
		private int columnSpacing;
		private NullHandling nullHandling = NullHandling.Zero;

		#endregion Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnChartAppearance"/> class with default properties.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		public ColumnChartAppearance( IChartComponent component ) : base( component ) { }

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the space, in column widths, between groups of columns.
		/// </summary>
		public int SeriesSpacing
		{
			get { return this.seriesSpacing; }
			set { this.seriesSpacing = value; this.UpdateAll( false, true ); }
		}

		/// <summary>
		/// Gets or sets the space, in column widths, between the columns of a group.
		/// </summary>
		public int ColumnSpacing
		{
			get { return this.columnSpacing; }
			set { this.columnSpacing = value; this.UpdateAll( false, true ); }
		}

		/// <summary>
		/// Gets or sets how a missing data value is plotted.
		/// </summary>
		public NullHandling NullHandling
		{
			get { return this.nullHandling; }
			set { this.nullHandling = value; this.UpdateAll( true, true ); }
		}

		#endregion Properties

		#region Reset methods

		/// <summary>Resets <see cref="SeriesSpacing"/> to its default value.</summary>
		public void ResetSeriesSpacing( ) { this.SeriesSpacing = DefaultSeriesSpacing; }

		/// <summary>Resets <see cref="ColumnSpacing"/> to its default value.</summary>
		public void ResetColumnSpacing( ) { this.ColumnSpacing = 0; }

		/// <summary>Resets <see cref="NullHandling"/> to its default value.</summary>
		public void ResetNullHandling( ) { this.NullHandling = NullHandling.Zero; }

		#endregion Reset methods
	}
}
