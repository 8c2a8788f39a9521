using Infragistics.Shared;
using System;
using Infragistics.UltraChart.Data.Series;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Core.Layers;
using System.Drawing.Design;
using System.ComponentModel;
using Infragistics.UltraChart.Shared.Events;

using System.Xml.Schema;


namespace Infragistics.UltraChart.Resources.Appearance
{
    /// <summary>
    /// <p class="body">This data structure contains all of the internal chart data structures required to display a 
    /// <b>Composite</b> chart.</p>
    /// </summary>
    /// <remarks>
    /// Composite Charts can be constructed in a variety of ways.  Further information about constructing Composite Charts 
    /// can be found in the <seealso cref="t:ChartAreaCollection"/> and <seealso cref="t:CompositeLegendCollection"/>.
    /// </remarks>
    /// <seealso cref="t:Infragistics.UltraChart.Core.Layers.ChartAreaCollection"/>
    /// <seealso cref="t:Infragistics.UltraChart.Data.Series.SeriesCollection"/>
    /// <seealso cref="t:CompositeLegendCollection"/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	
    public class CompositeChartAppearance : ChartTypeAppearance
    {
        // Wrapped the series collection instead of exposing the series collection directly
        // because Composite appearance class can have different series associated with it
        // than the chart itself.
        // 
        private SeriesCollection _Series;

        /// <summary>
        /// The layer, area and legend collections, like the series collection, are owned by this
        /// appearance and built once in the constructor; no setters exist, so they are only ever
        /// cleared, never replaced.
        /// </summary>
        private ChartLayerCollection _ChartLayers;
        private ChartAreaCollection _ChartAreas;
        private CompositeLegendCollection _Legends;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeChartAppearance"/> class.
        /// </summary>
        public CompositeChartAppearance() : this( null ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeChartAppearance"/> class.
        /// </summary>
        /// <param name="chartComponent">Provider of chart services</param>
        public CompositeChartAppearance( Infragistics.UltraChart.Shared.Events.IChartComponent chartComponent ) : base( chartComponent )
        {	
            // Each collection is handed the same component as this appearance; SetComponent
            // rebinds all four together if the component changes later.
            this._Series = new Infragistics.UltraChart.Data.Series.SeriesCollection( chartComponent );
            this._ChartLayers = new ChartLayerCollection( chartComponent );
            this._ChartAreas = new ChartAreaCollection( chartComponent );
            this._Legends = new CompositeLegendCollection( chartComponent );
        }

        #endregion Constructor

        #region Series

        /// <summary>
        /// A collection of series of data to be used in creating the chart.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>Series</b> collection contains series of data to be plotted on a <b>Chart</b>. Each series consist of a
        /// collection of chart points for that data set.</p>
        /// </remarks>
        [LocalizedDescription("SR_20053_4")]
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesCollectionEditor, Pelvalio.Win.UltraChart.v8.1.Design, Version=8.1.20081.2046, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return this._Series; } }

        /// <summary>
        /// Returns true if the <see cref="Series Property"/> <seealso cref="SeriesCollection"/> object  should be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeSeries( )
        {
            // An empty collection is treated as the default, so only a non-empty series collection
            // is saved; the other three collections follow the same rule.
            return this.Series.Count > 0;
        }

        /// <summary>
        /// Resets the <see cref="Series Property"/> to its default state. Also invoked by Visual Studio at design time when
        /// right-clicking the property name in the PropertyGrid.
        /// </summary>
        /// <seealso cref="t:SeriesCollection"/>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetSeries( )
        {
            // Resetting empties the existing collection instead of replacing it, so references to
            // Series held elsewhere stay valid.
            this.Series.Clear();
        }		

		/// <summary>
		/// Sets the <see cref="IChartComponent"/> object associated with this <see cref="ChartTypeAppearance"/> object.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		/// <seealso cref="IChartComponent"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetComponent( IChartComponent component )
		{
			base.SetComponent( component );
            // The collections are rebound after the base class, in the same order as they are
            // created in the constructor.
            this.Series.SetComponent( component );
			this.ChartLayers.SetComponent( component );
			this.ChartAreas.SetComponent( component );
			this.Legends.SetComponent( component );
		}


        #endregion Series

        #region ChartLayers

        /// <summary>
        /// A collection of <see cref="t:ChartLayerAppearance"/> objects contain appearance information for any <see cref="t:ChartLayerBase"/>
        /// objects to be displayed in the Composite chart.
        /// </summary>
		[LocalizedDescription("SR_20053_6")]
		[Editor("Infragistics.UltraChart.Resources.Editor.ChartLayerCollectionEditor, Pelvalio.Win.UltraChart.v8.1.Design, Version=8.1.20081.2046, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartLayerCollection ChartLayers { get { return this._ChartLayers; } }

        /// <summary>
        /// Returns true if the <see cref="ChartLayers Property"/> <seealso cref="t:ChartLayerCollection"/> object  should be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeChartLayers( )
        {
            return this.ChartLayers.Count > 0;
        }

        /// <summary>
        /// Resets the <see cref="ChartLayers Property"/> to its default state. Also invoked by Visual Studio at design time when
        /// right-clicking the property name in the PropertyGrid.
        /// </summary>
        /// <seealso cref="t:ChartLayerCollection"/>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetChartLayers( )
        {
            this.ChartLayers.Clear();
        }

        #endregion ChartLayers

        #region ChartAreas

        /// <summary>
        /// A collection of <see cref="t:ChartAreaAppearance"/> objects contain appearance information for the Chart Area of a Composite.
        /// </summary>
        [LocalizedDescription("SR_20053_7")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartAreaCollection ChartAreas { get { return this._ChartAreas; } }

        /// <summary>
        /// Returns true if the <see cref="ChartAreas Property"/> <see cref="t:ChartAreaCollection"/> object  should be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeChartAreas( )
        {
            return this.ChartAreas.Count > 0;
        }

        /// <summary>
        /// Resets the <see cref="ChartAreas Property"/> to its default state. Also invoked by Visual Studio at design time when
        /// right-clicking the property name in the PropertyGrid.
        /// </summary>
        /// <seealso cref="t:ChartAreaCollection"/>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetChartAreas( )
        {
            this.ChartAreas.Clear();
        }

        #endregion ChartAreas

        #region Legends

        /// <summary>
        /// A collection of <see cref="t:LegendsAppearance"/> objects contain appearance information for Composite Chart Legends.
        /// </summary>
        [LocalizedDescription("SR_20053_8")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CompositeLegendCollection Legends { get { return this._Legends; } }

        /// <summary>
        /// Returns true if the <see cref="Legends Property"/> <see cref="t:CompositeLegendCollection"/> object  should be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeLegends( )
        {
            return this.Legends.Count > 0;
        }

        /// <summary>
        /// Resets the <see cref="Legends Property"/> to its default state. Also invoked by Visual Studio at design time when
        /// right-clicking the property name in the PropertyGrid.
        /// </summary>
        /// <seealso cref="t:CompositeLegendCollection"/>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetLegends( )
        {
            this.Legends.Clear();
        }

        #endregion Legends

        #region Overrides
        /// <summary>
        /// Returns true if any of the properties need to be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public override bool ShouldSerialize()
        {
            // Saved when any of the four collections holds at least one item; with all empty
            // nothing is written.
            return this.ShouldSerializeChartAreas( ) 
                || this.ShouldSerializeChartLayers( ) 
                || this.ShouldSerializeLegends( ) 
                || this.ShouldSerializeSeries( );
        }

        /// <summary>
        /// Resets any properties to their default values.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void Reset()
        {
            // Each collection is cleared in turn; areas, layers and legends are emptied before the
            // series they may refer to.
            this.ResetChartAreas();
            this.ResetChartLayers();
            this.ResetLegends();
            this.ResetSeries();
        }
        #endregion
    }
}
