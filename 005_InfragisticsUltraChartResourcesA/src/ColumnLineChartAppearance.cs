using Infragistics.Shared;
using Infragistics.Win.UltraWinChart;
using System.ComponentModel;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources.Appearance;
using System.Drawing.Design;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Specifies the appearance of ColumnLine series of points in a FormattedLine or FormattedLineArea Chart.
	/// </summary>
	public class ColumnLineChartAppearance : ChartTypeAppearance
	{
		#region Private Non-Serialized members with Public Accessors

		// Properties used in the serialization and deserialization 
		// need to be explicitly typed as the actual type otherwise
		// the serialization engine will use the runtime type
		private ColumnChartAppearance columnAppearance;
		private LineChartAppearance lineAppearance;
		private DataAppearance dataAppearanceColumn;
		private DataAppearance dataAppearanceLine;

		#endregion Private Non-Serialized members with Public Accessors

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnLineChartAppearance"/> class with default properties. 
		/// </summary>
		public ColumnLineChartAppearance() : this( null ) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnLineChartAppearance"/> class with default properties 
		/// using the specified <see cref="IChartComponent"/> object.
		/// </summary>
		/// <param name="component">The <see cref="IChartComponent"/> object to use.</param>
		public ColumnLineChartAppearance( IChartComponent component ) : base( component )
		{
			// Initialize the Column and Line appearances and data appearances.
			this.columnAppearance = new ColumnChartAppearance( component );

			// The following are some additional default property settings.
			bool bWasUpdated = this.columnAppearance.GetNoUpdate( );
			// The suppression flag is saved and restored instead of cleared so that a caller
			// already suppressing updates is not switched back on; only SeriesSpacing = 0 is
			// changed while updates are held back.
			this.columnAppearance.SetNoUpdate( true );
			// A fresh column appearance here differs from a plain ColumnChartAppearance only by
			// this zero series spacing, so the Column setter must repeat it when given null.
			this.columnAppearance.SeriesSpacing = 0;
			this.columnAppearance.SetNoUpdate( bWasUpdated );

			// All four sub-appearances are created here and never left null by the setters, so
			// ShouldSerialize and the ShouldSerializeX methods dereference them without checks.
			this.lineAppearance = new LineChartAppearance( component );
			this.dataAppearanceColumn = new DataAppearance( component );
			this.dataAppearanceLine = new DataAppearance( component );
		}

		#endregion Constructor

		#region Line

		/// <summary>
		/// Gets or sets the appearance of the line component of the chart.
		/// </summary>
		[TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )]
		[LocalizedDescription("Win_SR_17")]
		[LocalizedCategory("Win_SR_1")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public LineChartAppearance Line
		{
			get
			{
				return this.lineAppearance;
			}
			set
			{
				// Null is replaced with a new default line appearance, so the getter never returns
				// null.
				if (null == value)
					value = new LineChartAppearance(this.component);
			
				(this.lineAppearance = value).SetComponent(this.component);
				// Every setter ends with UpdateAll so the chart redraws after a whole
				// sub-appearance is swapped.
				this.UpdateAll( false, true );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Line Property"/> <seealso cref="LineChartAppearance"/> object  should be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeLine()
		{
			return this.lineAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Line Property"/> to its default state. Also invoked by Visual Studio at design time when
		/// right-clicking the property name in the PropertyGrid.
		/// </summary>
		/// <seealso cref="LineChartAppearance.Reset"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetLine()
		{
			// Only these six line properties are reset, one by one, on the existing object; the
			// Line reference itself is kept, unlike ResetColumnData and ResetLineData, which
			// replace the object.
			this.lineAppearance.ResetDrawStyle();
			this.lineAppearance.ResetEndStyle();
			this.lineAppearance.ResetMidPointAnchors();
			this.lineAppearance.ResetNullHandling();
			this.lineAppearance.ResetStartStyle();
			this.lineAppearance.ResetThickness();
		}

		#endregion Line

		#region Column

		/// <summary>
		/// Gets or sets the appearance of the array of bar shapes in the colunm portion of the chart.
		/// </summary>
		[TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )]
		[LocalizedDescription("Web_SR_21")]
		[LocalizedCategory("Win_SR_1")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ColumnChartAppearance Column
		{
			get
			{
				return this.columnAppearance;
			}
			set
			{
				// A null value rebuilds the default column appearance with the same zero series
				// spacing the constructor applies, so the two paths must change together.
				if (null == value)
				{
					this.columnAppearance = new ColumnChartAppearance(this.component);
					// The following are some additional default property settings.
					bool bWasUpdated = this.columnAppearance.GetNoUpdate();
					this.columnAppearance.SetNoUpdate(true);
					this.columnAppearance.SeriesSpacing = 0;
					this.columnAppearance.SetNoUpdate(bWasUpdated);
				}
				else
				{
					(this.columnAppearance = value).SetComponent(this.component);
				}
				this.UpdateAll(false, true);
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Column Property"/> <see cref="ColumnChartAppearance"/> object  should be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeColumn()
		{
			return this.columnAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Column Property"/> to its default state. Also invoked by Visual Studio at design time when
		/// right-clicking the property name in the PropertyGrid.
		/// </summary>
		/// <seealso cref="ColumnChartAppearance.Reset"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetColumn()
		{
			// Reset works on the existing object and touches only these three properties; after
			// ResetSeriesSpacing the spacing is whatever the column appearance treats as default,
			// not the zero set by the constructor.
			this.columnAppearance.ResetColumnSpacing();
			this.columnAppearance.ResetNullHandling();
			this.columnAppearance.ResetSeriesSpacing();
		}

		#endregion Column

		#region ColumnData

		/// <summary>
		/// Gets or sets the appearance of the column shape and how data values associated with them are displayed in the chart.
		/// </summary>
		[TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )]
		[LocalizedDescription("Win_SR_13")]
		[LocalizedCategory("Win_SR_1")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public DataAppearance ColumnData
		{
			get
			{
				return this.dataAppearanceColumn;
			}
			set
			{
				if (null == value)
					value = new DataAppearance(this.component);

				this.dataAppearanceColumn = value;
				this.dataAppearanceColumn.SetComponent( this.component );
				// The new data appearance is marked dirty so the change is seen as one to save.
				this.dataAppearanceColumn.SetDirty( true );
				this.UpdateAll( false, true );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ColumnData Property"/> <see cref="DataAppearance"/> object should be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeColumnData()
		{
			return this.dataAppearanceColumn.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="ColumnData Property"/> to its default state. Also invoked by Visual Studio at design time when
		/// right-clicking the property name in the PropertyGrid.
		/// <seealso cref="DataAppearance.Reset"/>
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetColumnData()
		{
			// Release current series data appearance reference.
			this.ColumnData = null;
		}

		#endregion ColumnData

		#region LineData

		/// <summary>
		/// Gets or sets the appearance of the line connecting the values in the chart and how data values associated with it are displayed in the chart.
		/// </summary>
		[TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )]
		[LocalizedDescription("Win_SR_13")]
		[LocalizedCategory("Win_SR_1")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public DataAppearance LineData
		{
			get
			{
				return this.dataAppearanceLine;
			}
			set
			{
				if (null == value)
					value = new DataAppearance(this.component);

				// Same as ColumnData: a null value becomes a fresh DataAppearance, rebound to this
				// component, marked dirty and followed by a redraw.
				this.dataAppearanceLine = value;
				this.dataAppearanceLine.SetComponent( this.component );
				this.dataAppearanceLine.SetDirty( true );
				this.UpdateAll( false, true );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="LineData Property"/> <see cref="DataAppearance"/> object should be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeLineData()
		{
			return this.dataAppearanceLine.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="LineData Property"/> to its default state. Also invoked by Visual Studio at design time when
		/// right-clicking the property name in the PropertyGrid.
		/// </summary>
		/// <seealso cref="DataAppearance.Reset"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetLineData()
		{
			// Release current series data appearance reference.
			this.LineData = null;
		}

		#endregion LineData

		#region Base class overrides

		/// <summary>
		/// Sets the <see cref="IChartComponent"/> object associated with this <see cref="ColumnLineChartAppearance"/> object.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		/// <seealso cref="IChartComponent"/>
		public override void SetComponent( IChartComponent component )
		{
			// The base class is given the component first; each child is then rebound so that all
			// parts report to the same chart.
			base.SetComponent( component );

			if ( null != this.Column )
				this.Column.SetComponent( component );
			if ( null != this.ColumnData )
				this.ColumnData.SetComponent( component );
			if ( null != this.Line )
				this.Line.SetComponent( component );
			if ( null != this.LineData )
				this.LineData.SetComponent( component );
		}

		/// <summary>
		/// Returns true if any of the properties need to be serialized.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool ShouldSerialize()
		{
			// The whole appearance is saved if any one of its four parts has changed; all four are
			// read directly because none of them is ever null.
			return this.columnAppearance.ShouldSerialize()
				|| this.lineAppearance.ShouldSerialize()
				|| this.dataAppearanceColumn.ShouldSerialize()
				|| this.dataAppearanceLine.ShouldSerialize();
		}

		#endregion Base class overrides
	}
}
